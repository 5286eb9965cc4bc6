namespace AlvoNo.GeometryAnalyzer.Models;

public class CutInfo
{
}
