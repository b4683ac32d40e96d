/*
 * Holds the titles, texts and flags for one view, split into Fire and Leak property groups with no
 * logic of their own. Every string starts empty and all five bool flags start false, so each flag
 * must be set to true explicitly.
 */
namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays
#pragma warning disable CA1002 // Do not expose generic lists

    public class MainEmsModel : BaseModel
    {
        public string FireTitle1 { get; set; } = "";

        public string FireTitle2 { get; set; } = "";

        public string FireTitle3 { get; set; } = "";

        /// <summary>
        /// Set independently of FireTyp8TwoEnabled; changing one never affects the other.
        /// </summary>
        public bool FireTyp8OneEnabled { get; set; }

        public string FireTyp1Title { get; set; } = "";

        public string FireTyp1 { get; set; } = "";

        public string FireTyp2Title { get; set; } = "";

        public string FireTyp3Title { get; set; } = "";

        public string FireTyp4Title { get; set; } = "";

        public string FireTyp3 { get; set; } = "";

        public string FireTyp4 { get; set; } = "";

        public string FireTyp5Title { get; set; } = "";

        public string FireTyp5 { get; set; } = "";

        public string FireTyp8Title { get; set; } = "";

        public string FireTyp9Title { get; set; } = "";

        public string FireTyp10Title { get; set; } = "";

        /// <summary>
        /// FireTyp9One/Two/Three and FireTyp10One/Two/Three are three parallel sets held as
        /// separate properties rather than a list. Adding a fourth set means adding properties here
        /// and in whatever fills and reads this model.
        /// </summary>
        public string FireTyp9One { get; set; } = "";

        public string FireTyp10One { get; set; } = "";

        public bool FireTyp11Enabled { get; set; }

        public string FireTyp11Title { get; set; } = "";

        public string FireTyp9Two { get; set; } = "";

        public string FireTyp10Two { get; set; } = "";

        public bool FireTyp12Enabled { get; set; }

        public string FireTyp12Title { get; set; } = "";

        public string FireTyp9Three { get; set; } = "";

        public string FireTyp10Three { get; set; } = "";

        public bool FireTyp8TwoEnabled { get; set; }

        public string FireTyp8Two { get; set; } = "";

        public string FireTyp13Title { get; set; } = "";

        /// <summary>
        /// These are two separate strings; nothing here keeps FireTyp13UnList consistent with
        /// FireTyp13.
        /// </summary>
        public string FireTyp13UnList { get; set; } = "";

        public string FireTyp13 { get; set; } = "";

        public string LeakTitle1 { get; set; } = "";

        public string LeakTitle2 { get; set; } = "";

        public string LeakTitle3 { get; set; } = "";

        public string LeakTyp1Title { get; set; } = "";

        public string LeakTyp1 { get; set; } = "";

        public string LeakTyp2Title { get; set; } = "";

        public string LeakTyp3Title { get; set; } = "";

        /// <summary>
        /// The Leak group repeats the numbered pattern with only two sets, LeakTyp3One/Two and
        /// LeakTyp4One/Two.
        /// </summary>
        public string LeakTyp3One { get; set; } = "";

        public string LeakTyp4Title { get; set; } = "";

        public string LeakTyp4One { get; set; } = "";

        public string LeakTyp5Title { get; set; } = "";

        public string LeakTyp3Two { get; set; } = "";

        public string LeakTyp4Two { get; set; } = "";

        public string LeakTyp13Title { get; set; } = "";

        public string LeakTyp13UnList { get; set; } = "";

        public string LeakTyp13 { get; set; } = "";

        /// <summary>
        /// The Leak group's only flag, starting false like the Fire flags.
        /// </summary>
        public bool LeakTyp18Enabled { get; set; }

        public string LeakTyp18Title { get; set; } = "";

        public string LeakTyp18SubTitle { get; set; } = "";

        public string LeakTyp18 { get; set; } = "";
    }
}
