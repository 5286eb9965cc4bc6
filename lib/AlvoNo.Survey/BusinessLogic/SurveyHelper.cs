namespace AlvoNo.Survey.BusinessLogic
{
    /// <summary>
    /// The user survey offered after an unexpected error.
    /// </summary>
    public static class SurveyHelper
    {
        /// <summary>
        /// Outside the vendor's installation no survey is configured, so nothing is offered.
        /// </summary>
        public static void InitializeSurvey()
        {
        }
    }
}
