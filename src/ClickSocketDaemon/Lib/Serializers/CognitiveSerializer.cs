/*
 * Maps a Cognitive answer set to and from an ExamCoglmpModel by position: answers N1 to N15 pair
 * with Item1 to Item15 through the name-based GetPropertyValue and SetPropertyValue helpers. A
 * null input gives a null result in either direction, and Serialize also sets Eiauto from its
 * eiAuto argument.
 */
using ConvenientLib.Common.Reflections;
using SocketIOLib.QuestionnaireApp.Models;
using System.Linq;

namespace ClickSocketDaemon.Lib.Serializers
{
    public class CognitiveSerializer
    {
        public elratiaMain.Models.ExamCoglmpModel Serialize(int eiAuto, Cognitive cognitive)
        {
            if (cognitive == null)
            {
                return null;
            }

            var examCognitive = new elratiaMain.Models.ExamCoglmpModel
            {
                Eiauto = eiAuto,
            };

            // Range(1, 15) yields 1 through 15 inclusive; for i = 3, the value read from "N3" is
            // written to "Item3".
            foreach (var i in Enumerable.Range(1, 15))
            {
                var sourceValue = cognitive.GetPropertyValue($"N{i}");
                examCognitive.SetPropertyValue($"Item{i}", sourceValue);
            }

            return examCognitive;
        }

        public Cognitive Deserialize(elratiaMain.Models.ExamCoglmpModel examCognitive)
        {
            if (examCognitive == null)
            {
                return null;
            }

            var cognitive = new Cognitive();

            foreach (var i in Enumerable.Range(1, 15))
            {
                var sourceValue = examCognitive.GetPropertyValue($"Item{i}");
                cognitive.SetPropertyValue($"N{i}", sourceValue);
            }

            return cognitive;
        }
    }
}
