/*
 * Maps a Depression answer set to and from an ExamDepressionModel, pairing answers N1 to N9 with
 * Item1 to Item9. It builds each property name and passes it to the name-based GetPropertyValue
 * and SetPropertyValue helpers. Null input returns null in both directions. Serialize sets Eiauto
 * from its argument, and Deserialize does not carry Eiauto back.
 */
using ConvenientLib.Common.Reflections;
using SocketIOLib.QuestionnaireApp.Models;
using System.Linq;

namespace ClickSocketDaemon.Lib.Serializers
{
    public class DepressionSerializer
    {
        public DepressionSerializer()
        {
        }

        public elratiaMain.Models.ExamDepressionModel Serialize(int eiAuto, Depression depression)
        {
            if (depression == null)
            {
                return null;
            }

            var examDepression = new elratiaMain.Models.ExamDepressionModel
            {
                Eiauto = eiAuto,
            };

            // Range(1, 9) covers 1 to 9 inclusive, so N9 maps to Item9 and nothing beyond it is
            // copied.
            foreach (var i in Enumerable.Range(1, 9))
            {
                var sourceValue = depression.GetPropertyValue($"N{i}");
                examDepression.SetPropertyValue($"Item{i}", sourceValue);
            }

            return examDepression;
        }

        public Depression Deserialize(elratiaMain.Models.ExamDepressionModel examDepression)
        {
            if (examDepression == null)
            {
                return null;
            }

            var depression = new Depression();

            foreach (var i in Enumerable.Range(1, 9))
            {
                var sourceValue = examDepression.GetPropertyValue($"Item{i}");
                depression.SetPropertyValue($"N{i}", sourceValue);
            }
            return depression;
        }
    }
}
