namespace AlvoNo.Wpf.Styles;

public enum ThemeType
{
    Light,
    Dark
}
