namespace AlvoNo.GeometryAnalyzer.Models;

public class FaceInfo
{
}
