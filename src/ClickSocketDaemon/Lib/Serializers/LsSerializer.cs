/*
 * Converts five questionnaire sections (smoking, drinking, exercise, nutrition and overweight)
 * between the questionnaire app's Ls types and the exam models, using one overloaded Serialize and
 * Deserialize pair per section. Serialize copies each Nx answer into the matching Itemx property
 * and stamps the record with the constructor's eiAuto. Deserialize copies the values back and
 * ignores Eiauto. Every method returns null for a null argument, so a missing section stays
 * missing instead of throwing. Exercise is the only section whose values change form: they become
 * strings on the way in and are parsed back with ConvertUtil.ToNullInt.
 */
using chsMain.Models;
using SocketIOLib.QuestionnaireApp.Models;

namespace ClickSocketDaemon.Lib.Serializers;

public class LsSerializer
{
    /// <summary>
    /// Read only by the Serialize overloads; none of the Deserialize overloads use it.
    /// </summary>
    private readonly int _eiAuto;

    /// <summary>
    /// Leaves _eiAuto at 0. That is enough for Deserialize, but every Serialize call made through
    /// this instance stamps its model with Eiauto 0.
    /// </summary>
    public LsSerializer()
    {
    }

    public LsSerializer(int eiAuto)
    {
        _eiAuto = eiAuto;
    }

    /// <summary>
    /// The overload is picked by the argument's static type. A bare null literal matches all five
    /// Serialize overloads and is ambiguous, so callers need a typed null; a null section returns
    /// null.
    /// </summary>
    public ExamSmokingModel Serialize(LsSmoking smoking)
    {
        if (smoking == null)
        {
            return null;
        }

        return new ExamSmokingModel
        {
            Eiauto = _eiAuto,
            Item1 = smoking.N1,
            Item2 = smoking.N2,
            Item3 = smoking.N3,
            Item4 = smoking.N4,
            Item5 = smoking.N5,
            Item6 = smoking.N6,
            Item7 = smoking.N7,
            Item8 = smoking.N8
        };
    }


    public ExamAlcoholModel Serialize(LsDrinking drinking)
    {
        if (drinking == null)
        {
            return null;
        }

        // The second answer is split into N2_1 and N2_2, kept as Item2_1 and Item2_2, and
        // Deserialize maps them back the same way.
        return new ExamAlcoholModel
        {
            Eiauto = _eiAuto,
            Item1 = drinking.N1,
            Item2_1 = drinking.N2_1,
            Item2_2 = drinking.N2_2,
            Item3 = drinking.N3,
            Item4 = drinking.N4,
            Item5 = drinking.N5,
            Item6 = drinking.N6,
            Item7 = drinking.N7,
            Item8 = drinking.N8,
            Item9 = drinking.N9,
            Item10 = drinking.N10,
        };
    }

    public ExamExerciseModel Serialize(LsExercise exercise)
    {
        if (exercise == null)
        {
            return null;
        }

        // Items such as Item1_1, Item1_4 and Item5 to Item12 are copied as they are. Day counts
        // and the h and m parts of each duration go through ToString into the Day, Time and Min
        // properties, with h mapping to Time and m to Min.
        return new ExamExerciseModel
        {
            Eiauto = _eiAuto,
            Item1_1 = exercise.N1_1,
            Item1_2Day = exercise.N1_2.ToString(),
            Item1_3Time = exercise.N1_3h.ToString(),
            Item1_3Min = exercise.N1_3m.ToString(),
            Item1_4 = exercise.N1_4,
            Item1_5Day = exercise.N1_5.ToString(),
            Item1_6Time = exercise.N1_6h.ToString(),
            Item1_6Min = exercise.N1_6m.ToString(),
            Item2_1 = exercise.N2_1,
            Item2_2Day = exercise.N2_2.ToString(),
            Item2_3Time = exercise.N2_3h.ToString(),
            Item2_3Min = exercise.N2_3m.ToString(),
            Item3_1 = exercise.N3_1,
            Item3_2Day = exercise.N3_2.ToString(),
            Item3_3Time = exercise.N3_3h.ToString(),
            Item3_3Min = exercise.N3_3m.ToString(),
            Item3_4 = exercise.N3_4,
            Item3_5Day = exercise.N3_5.ToString(),
            Item3_6Time = exercise.N3_6h.ToString(),
            Item3_6Min = exercise.N3_6m.ToString(),
            Item4_1Time = exercise.N4_1h.ToString(),
            Item4_1Min = exercise.N4_1m.ToString(),
            Item5 = exercise.N5,
            Item6 = exercise.N6,
            Item7 = exercise.N7,
            Item8 = exercise.N8,
            Item9 = exercise.N9,
            Item10 = exercise.N10,
            Item11 = exercise.N11,
            Item12 = exercise.N12
        };
    }

    public ExamNutritionModel Serialize(LsNutrition nutrition)
    {
        if (nutrition == null)
        {
            return null;
        }

        return new ExamNutritionModel
        {
            Eiauto = _eiAuto,
            Item1 = nutrition.N1,
            Item2 = nutrition.N2,
            Item3 = nutrition.N3,
            Item4 = nutrition.N4,
            Item5 = nutrition.N5,
            Item6 = nutrition.N6,
            Item7 = nutrition.N7,
            Item8 = nutrition.N8,
            Item9 = nutrition.N9,
            Item10 = nutrition.N10,
            Item11 = nutrition.N11
        };
    }

    public ExamOverWeightModel Serialize(LsOverweight overweight)
    {
        if (overweight == null)
        {
            return null;
        }

        // The smallest section, just three items; Eiauto is stamped the same way as in the other
        // overloads.
        return new ExamOverWeightModel()
        {
            Eiauto = _eiAuto,
            Item1 = overweight.N1,
            Item2 = overweight.N2,
            Item3 = overweight.N3,
        };
    }

    /// <summary>
    /// Reverse of Serialize(LsSmoking). Item1 to Item8 go back to N1 to N8, and the model's Eiauto
    /// is not carried over.
    /// </summary>
    public LsSmoking Deserialize(ExamSmokingModel smoking)
    {
        if (smoking == null)
        {
            return null;
        }

        return new LsSmoking
        {
            N1 = smoking.Item1,
            N2 = smoking.Item2,
            N3 = smoking.Item3,
            N4 = smoking.Item4,
            N5 = smoking.Item5,
            N6 = smoking.Item6,
            N7 = smoking.Item7,
            N8 = smoking.Item8
        };
    }

    public LsDrinking Deserialize(ExamAlcoholModel drinking)
    {
        if (drinking == null)
        {
            return null;
        }

        // Mirrors Serialize(LsDrinking) field for field, including the split N2_1 and N2_2
        // answers.
        return new LsDrinking()
        {
            N1 = drinking.Item1,
            N2_1 = drinking.Item2_1,
            N2_2 = drinking.Item2_2,
            N3 = drinking.Item3,
            N4 = drinking.Item4,
            N5 = drinking.Item5,
            N6 = drinking.Item6,
            N7 = drinking.Item7,
            N8 = drinking.Item8,
            N9 = drinking.Item9,
            N10 = drinking.Item10,
        };
    }

    public LsExercise Deserialize(ExamExerciseModel exercise)
    {
        if (exercise == null)
        {
            return null;
        }

        // Each string Day, Time and Min property is parsed with ConvertUtil.ToNullInt. Whatever
        // Serialize(LsExercise) writes with ToString must therefore stay in a form that method can
        // read. The remaining items copy straight across.
        return new LsExercise()
        {
            N1_1 = exercise.Item1_1,
            N1_2 = ConvertUtil.ToNullInt(exercise.Item1_2Day),
            N1_3h = ConvertUtil.ToNullInt(exercise.Item1_3Time),
            N1_3m = ConvertUtil.ToNullInt(exercise.Item1_3Min),
            N1_4 = exercise.Item1_4,
            N1_5 = ConvertUtil.ToNullInt(exercise.Item1_5Day),
            N1_6h = ConvertUtil.ToNullInt(exercise.Item1_6Time),
            N1_6m = ConvertUtil.ToNullInt(exercise.Item1_6Min),
            N2_1 = exercise.Item2_1,
            N2_2 = ConvertUtil.ToNullInt(exercise.Item2_2Day),
            N2_3h = ConvertUtil.ToNullInt(exercise.Item2_3Time),
            N2_3m = ConvertUtil.ToNullInt(exercise.Item2_3Min),
            N3_1 = exercise.Item3_1,
            N3_2 = ConvertUtil.ToNullInt(exercise.Item3_2Day),
            N3_3h = ConvertUtil.ToNullInt(exercise.Item3_3Time),
            N3_3m = ConvertUtil.ToNullInt(exercise.Item3_3Min),
            N3_4 = exercise.Item3_4,
            N3_5 = ConvertUtil.ToNullInt(exercise.Item3_5Day),
            N3_6h = ConvertUtil.ToNullInt(exercise.Item3_6Time),
            N3_6m = ConvertUtil.ToNullInt(exercise.Item3_6Min),
            N4_1h = ConvertUtil.ToNullInt(exercise.Item4_1Time),
            N4_1m = ConvertUtil.ToNullInt(exercise.Item4_1Min),
            N5 = exercise.Item5,
            N6 = exercise.Item6,
            N7 = exercise.Item7,
            N8 = exercise.Item8,
            N9 = exercise.Item9,
            N10 = exercise.Item10,
            N11 = exercise.Item11,
            N12 = exercise.Item12
        };
    }

    public LsNutrition Deserialize(ExamNutritionModel nutrition)
    {
        if (nutrition == null)
        {
            return null;
        }

        return new LsNutrition()
        {
            N1 = nutrition.Item1,
            N2 = nutrition.Item2,
            N3 = nutrition.Item3,
            N4 = nutrition.Item4,
            N5 = nutrition.Item5,
            N6 = nutrition.Item6,
            N7 = nutrition.Item7,
            N8 = nutrition.Item8,
            N9 = nutrition.Item9,
            N10 = nutrition.Item10,
            N11 = nutrition.Item11
        };
    }

    /// <summary>
    /// A round trip through Serialize(LsOverweight) and this method keeps N1 to N3 unchanged; only
    /// Eiauto is lost.
    /// </summary>
    public LsOverweight Deserialize(ExamOverWeightModel overweight)
    {
        if (overweight == null)
        {
            return null;
        }

        return new LsOverweight()
        {
            N1 = overweight.Item1,
            N2 = overweight.Item2,
            N3 = overweight.Item3,
        };
    }
}
