/*
 * Maps a JSON settings object with clickDesk, webApp and questionnaire sections onto typed classes
 * through Newtonsoft JsonProperty names. Each section's use flag is nullable, so a missing key
 * stays null instead of becoming false.
 */
using Newtonsoft.Json;

namespace ClickSocketDaemon.Models
{
    public class HsUserSettings
    {
        [JsonProperty("clickDesk")]
        public ClickDeskSettings ClickDesk { get; set; }

        [JsonProperty("webApp")]
        public WebAppSettings WebApp { get; set; }
        
        [JsonProperty("questionnaire")]
        public QuestionnaireSettings Questionnaire { get; set; }
    }

    public class ClickDeskSettings
    {
        [JsonProperty("use")]
        public bool? Use { get; set; }
    }

    public class WebAppSettings
    {
        [JsonProperty("use")]
        public bool? Use { get; set; }
    }

    public class QuestionnaireSettings
    {
        [JsonProperty("use")]
        public bool? Use { get; set; }

        /// <summary>
        /// Of the shown sections, only questionnaire carries lockPw, read as a plain string.
        /// </summary>
        [JsonProperty("lockPw")]
        public string LockPw { get; set; }
    }
}
