namespace Leviathan.Droid
{
    /// <summary>
    /// One analytics event as GAService sends it; Label and Value are left out of the hit when
    /// unset.
    /// </summary>
    public class AnalyticEvent
    {
        public string Category { get; set; }
        public string Action { get; set; }
        public string Label { get; set; }
        public long? Value { get; set; }

        public AnalyticEvent(string category, string action, string label = null, long? value = null)
        {
            Category = category;
            Action = action;
            Label = label;
            Value = value;
        }
    }
}
