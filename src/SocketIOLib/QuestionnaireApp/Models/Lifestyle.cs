/*
 * Data shapes for saving and loading a lifestyle questionnaire with smoking, drinking, nutrition,
 * overweight and exercise sections. SaveLifestyleDto and GetLifestyleResult hold the same five
 * sections, and the save request adds EiAuto. GetLifestyleDto sends EiAuto together with a
 * LifestyleKeys list. Answers are strings, except the exercise counts and durations, which are
 * int?.
 */
using System.Collections.Generic;

namespace SocketIOLib.QuestionnaireApp.Models
{
    // 생활습관 문진표 (저장 / 불러오기)
    public class SaveLifestyleDto
    {
        public int EiAuto { get; set; }
        public LsSmoking Smoking { get; set; }
        public LsDrinking Drinking { get; set; }
        public LsNutrition Nutrition { get; set; }
        public LsOverweight Overweight { get; set; }
        public LsExercise Exercise { get; set; }
    }

    public class GetLifestyleDto
    {
        public int EiAuto { get; set; }
        /// <summary>
        /// This type does not constrain the values of LifestyleKeys, and the list may be null or
        /// empty.
        /// </summary>
        public List<string> LifestyleKeys { get; set; }
    }

    public class GetLifestyleResult
    {
        /// <summary>
        /// Same five sections as SaveLifestyleDto. None is initialized, so any section may be null.
        /// </summary>
        public LsSmoking Smoking { get; set; }
        public LsDrinking Drinking { get; set; }
        public LsNutrition Nutrition { get; set; }
        public LsOverweight Overweight { get; set; }
        public LsExercise Exercise { get; set; }
    }

    // 흡연
    public class LsSmoking
    {
        public string N1 { get; set; }
        public string N2 { get; set; }
        public string N3 { get; set; }
        public string N4 { get; set; }
        public string N5 { get; set; }
        public string N6 { get; set; }
        public string N7 { get; set; }
        public string N8 { get; set; }
    }

    // 음주
    public class LsDrinking
    {
        public string N1 { get; set; }
        /// <summary>
        /// Drinking question 2 is split into N2_1 and N2_2; there is no plain N2 field.
        /// </summary>
        public string N2_1 { get; set; }
        public string N2_2 { get; set; }
        public string N3 { get; set; }
        public string N4 { get; set; }
        public string N5 { get; set; }
        public string N6 { get; set; }
        public string N7 { get; set; }
        public string N8 { get; set; }
        public string N9 { get; set; }
        public string N10 { get; set; }
    }

    // 운동 (일수 / 시간 / 분은 숫자)
    public class LsExercise
    {
        public string N1_1 { get; set; }
        public int? N1_2 { get; set; }
        /// <summary>
        /// Hours and minutes are separate nullable ints. Nothing here combines or bounds them, so a
        /// minutes value over 59 is kept as it is.
        /// </summary>
        public int? N1_3h { get; set; }
        public int? N1_3m { get; set; }
        public string N1_4 { get; set; }
        public int? N1_5 { get; set; }
        public int? N1_6h { get; set; }
        public int? N1_6m { get; set; }
        public string N2_1 { get; set; }
        public int? N2_2 { get; set; }
        public int? N2_3h { get; set; }
        public int? N2_3m { get; set; }
        public string N3_1 { get; set; }
        public int? N3_2 { get; set; }
        public int? N3_3h { get; set; }
        public int? N3_3m { get; set; }
        public string N3_4 { get; set; }
        public int? N3_5 { get; set; }
        public int? N3_6h { get; set; }
        public int? N3_6m { get; set; }
        /// <summary>
        /// N4_1 has only an hour and minute pair, with no string or count field beside it.
        /// </summary>
        public int? N4_1h { get; set; }
        public int? N4_1m { get; set; }
        public string N5 { get; set; }
        public string N6 { get; set; }
        public string N7 { get; set; }
        public string N8 { get; set; }
        public string N9 { get; set; }
        public string N10 { get; set; }
        public string N11 { get; set; }
        public string N12 { get; set; }
    }

    // 영양
    public class LsNutrition
    {
        public string N1 { get; set; }
        public string N2 { get; set; }
        public string N3 { get; set; }
        public string N4 { get; set; }
        public string N5 { get; set; }
        public string N6 { get; set; }
        public string N7 { get; set; }
        public string N8 { get; set; }
        public string N9 { get; set; }
        public string N10 { get; set; }
        public string N11 { get; set; }
    }

    // 비만
    public class LsOverweight
    {
        /// <summary>
        /// Three string answers, the shortest of the five sections.
        /// </summary>
        public string N1 { get; set; }
        public string N2 { get; set; }
        public string N3 { get; set; }
    }
}
