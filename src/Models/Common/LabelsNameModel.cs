namespace Models.Common
{
    /// <summary>
    /// A label text of the screens by its key, kept in Session["LabelsName"]
    /// </summary>
    public class LabelsNameModel
    {
        public string LabelKey { get; set; }
        public string LabelName { get; set; }
    }
}
