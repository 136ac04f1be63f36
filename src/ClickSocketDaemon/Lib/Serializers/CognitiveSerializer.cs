using ConvenientLib.Common.Reflections;
using SocketIOLib.QuestionnaireApp.Models;
using System.Linq;

namespace ClickSocketDaemon.Lib.Serializers
{
    public class CognitiveSerializer
    {
        public elratiaMain.Models.ExamCoglmpModel Serialize(int eiAuto, Cognitive cogitive)
        {
            if (cogitive == null)
            {
                return null;
            }

            var examCognitive = new elratiaMain.Models.ExamCoglmpModel
            {
                Eiauto = eiAuto,
            };

            foreach (var i in Enumerable.Range(1, 15))
            {
                var sourceValue = cogitive.GetPropertyValue($"N{i}");
                examCognitive.SetPropertyValue($"Item{i}", sourceValue);
            }

            return examCognitive;
        }

        public Cognitive Deserializer(elratiaMain.Models.ExamCoglmpModel examCognitive)
        {
            if (examCognitive == null)
            {
                return null;
            }

            var cogitive = new Cognitive();

            foreach (var i in Enumerable.Range(1, 15))
            {
                var sourceValue = examCognitive.GetPropertyValue($"Item{i}");
                cogitive.SetPropertyValue($"N{i}", sourceValue);
            }

            return cogitive;
        }
    }
}
