// Stand-in for the licence server: it refuses every request.

namespace AlvoNo.Licensing
{
    public static class LicenceService
    {
        /// <summary>Asks for a licence of the feature; always refused.</summary>
        public static bool Request(string feature) => false;
    }
}
