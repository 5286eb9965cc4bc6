using System.Collections.Generic;

namespace AlvoNo.Wpf.Styles;
/// <summary>
/// Для хранения всех классов, определяемых в Themes\*.cs. Иные классы тут не хранятся.
/// </summary>
class AvailableThemeResources
{
	public IThemeResources CommonResources { get; set; }
	/// <summary>
	/// Add throws on a duplicate key, so each ThemeType can be registered only once.
	/// </summary>
	public Dictionary<ThemeType, IThemeResources> ThemesResources { get; set; } = new();

	public AvailableThemeResources()
	{
		CommonResources = new CommonTheme();

		// Пакеты
		ThemesResources.Add(ThemeType.Light, new LightTheme());
		ThemesResources.Add(ThemeType.Dark, new DarkTheme());
	}

}
