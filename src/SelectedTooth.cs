/*
 * A mutable holder for one tooth selection: its number and color, paired string fields for upper
 * and lower values, a patient name, a width string and raw picture bytes. DetailPage reads Number
 * and writes Color through App.SelectedTooth.
 */
namespace ToothScout
{
    public class SelectedTooth
    {
        public string Number { get; set; }
        public string Color { get; set; }

        public string UpperJaw { get; set; }
        public string LowerJaw { get; set; }
        public string CondyloformUpper { get; set; }
        public string CondyloformLower { get; set; }
        public string BonarticUpper { get; set; }
        public string BonarticLower { get; set; }

        public byte[] PatientPicture { get; set; }
        public string PatientName { get; set; }
        public string AlinasalWidth { get; set; }
    }
}
