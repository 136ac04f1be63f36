/*
 * Builds one ExamGenQuestionnaireModel from the questionnaire app's answer objects, one section at
 * a time. The constructor creates the model with only Eiauto set. Each SerializeN... method writes
 * just its own group of properties onto that same instance, so the methods can run in any order,
 * and calling one again overwrites its earlier values. Skipped sections and failed branches leave
 * their properties as they were. GetGqModel then turns every null string property into an empty
 * string and returns the shared instance itself rather than a copy.
 */
using System;
using chsMain.Models;

namespace ClickSocketDaemon.Lib.Serializers;

internal class GqSerializer
{
    /// <summary>
    /// The single model that every Serialize method writes into. It is created once in the
    /// constructor and never replaced, so one GqSerializer fills one questionnaire record.
    /// </summary>
    private readonly ExamGenQuestionnaireModel _gq;

    public GqSerializer(int eiAuto)
    {
        // Only Eiauto is set here; every other property keeps the model's own default until some
        // Serialize call writes it.
        _gq = new ExamGenQuestionnaireModel {Eiauto = eiAuto};
    }

    /// <summary>
    /// null인 문자열 속성은 저장할 수 없으므로 저장할 모델을 가져오기 직전에 빈 문자열로 바꾼다.
    /// </summary>
    public ExamGenQuestionnaireModel GetGqModel()
    {
        // Runs on every call, so anything still null here comes back as an empty string: unwritten
        // sections, skipped branches and missing drink entries.
        NullToDefault();
        // The returned object is the live instance, so Serialize calls made afterwards change the
        // object the caller already holds. Any new nulls they leave stay null until GetGqModel
        // runs again.
        return _gq;
    }

    public void SerializeN1(SocketIOLib.QuestionnaireApp.Models.HistoryN1 n1)
    {
        // Each disease fills two properties, Dis1_n from its Diagnosis and Med1_n from its
        // DrugTherapy. The index n runs from 1 to 7 in the order Stroke, Angina, Hypertension,
        // Diabetes, Dyslipidemia, PT, Others.
        _gq.Dis1_1 = n1.Stroke.Diagnosis.ToStringValue();
        _gq.Med1_1 = n1.Stroke.DrugTherapy.ToStringValue();
        _gq.Dis1_2 = n1.Angina.Diagnosis.ToStringValue();
        _gq.Med1_2 = n1.Angina.DrugTherapy.ToStringValue();
        _gq.Dis1_3 = n1.Hypertension.Diagnosis.ToStringValue();
        _gq.Med1_3 = n1.Hypertension.DrugTherapy.ToStringValue();
        _gq.Dis1_4 = n1.Diabetes.Diagnosis.ToStringValue();
        _gq.Med1_4 = n1.Diabetes.DrugTherapy.ToStringValue();
        _gq.Dis1_5 = n1.Dyslipidemia.Diagnosis.ToStringValue();
        _gq.Med1_5 = n1.Dyslipidemia.DrugTherapy.ToStringValue();
        _gq.Dis1_6 = n1.PT.Diagnosis.ToStringValue();
        _gq.Med1_6 = n1.PT.DrugTherapy.ToStringValue();
        _gq.Dis1_7 = n1.Others.Diagnosis.ToStringValue();
        _gq.Med1_7 = n1.Others.DrugTherapy.ToStringValue();
    }

    public void SerializeN2(SocketIOLib.QuestionnaireApp.Models.HistoryN2 n2)
    {
        // There are only five slots here, with no Dyslipidemia or PT entry, so Others lands in
        // Dis2_5 rather than in slot 7 as in SerializeN1.
        _gq.Dis2_1 = ConvertUtil.ToStringValue(n2.Stroke);
        _gq.Dis2_2 = ConvertUtil.ToStringValue(n2.Angina);
        _gq.Dis2_3 = ConvertUtil.ToStringValue(n2.Hypertension);
        _gq.Dis2_4 = ConvertUtil.ToStringValue(n2.Diabetes);
        _gq.Dis2_5 = ConvertUtil.ToStringValue(n2.Others);
    }

    public void SerializeN3(SocketIOLib.QuestionnaireApp.Models.EHistoryN3 n3)
    {
        // The whole EHistoryN3 value becomes the single Dis3 property.
        _gq.Dis3 = ConvertUtil.ToStringValue(n3);
    }

    public void SerializeN4(SocketIOLib.QuestionnaireApp.Models.Smoking smoking)
    {
        // The top-level answer goes through ToYnString, while the nested current-smoking answer
        // below goes through ToYnRevString. These are two different conversions and must not be
        // swapped.
        _gq.Smoking4 = ConvertUtil.ToYnString(smoking.N4);
        // The detail fields are written only when N4 is true. Otherwise they stay unset, and
        // GetGqModel returns them as empty strings if they are still null.
        if (smoking.N4)
        {
            _gq.Smoking4_1 = ConvertUtil.ToYnRevString(smoking.N4_1.Smoking);
            _gq.SmokingTotal4_1 = smoking.N4_1.Term.TotalYears.ToString();
            _gq.Smokingg4_1 = smoking.N4_1.Term.Cigarettes.ToString();
            // QuitYears is stored only when the person is not currently smoking, so for a current
            // smoker Smokingy4_1 is left unwritten.
            if (!smoking.N4_1.Smoking)
            {
                _gq.Smokingy4_1 = smoking.N4_1.Term.QuitYears.ToString();
            }
        }
    }

    public void SerializeN5(SocketIOLib.QuestionnaireApp.Models.Smoking smoking)
    {
        // Same layout and branching as SerializeN4, reading N5 and N5_1 into the properties
        // numbered 5.
        _gq.Smoking5 = ConvertUtil.ToYnString(smoking.N5);
        if (smoking.N5)
        {
            _gq.Smoking5_1 = ConvertUtil.ToYnRevString(smoking.N5_1.Smoking);
            _gq.SmokingTotal5_1 = smoking.N5_1.Term.TotalYears.ToString();
            _gq.Smokingg5_1 = smoking.N5_1.Term.Cigarettes.ToString();
            if (!smoking.N5_1.Smoking)
            {
                _gq.Smokingy5_1 = smoking.N5_1.Term.QuitYears.ToString();
            }
        }
    }

    public void SerializeN6(SocketIOLib.QuestionnaireApp.Models.Smoking smoking)
    {
        _gq.Smoking6 = ConvertUtil.ToYnString(smoking.N6);
        if (smoking.N6)
        {
            // Unlike N4 and N5, the detail here is one value converted with ToStringValue rather
            // than a smoking flag plus a term breakdown.
            _gq.Smoking6_1 = smoking.N6_1.ToStringValue();
        }
    }

    public void SerializeN7(SocketIOLib.QuestionnaireApp.Models.Drink drink)
    {
        // Both properties are written unconditionally. The N7.Type read here is also what gates
        // SerializeN7_1 and SerializeN7_2.
        _gq.AlcoholJugi = drink.N7.Type.ToStringValue();
        _gq.Alcohol7 = drink.N7.Frequency.ToString().ZeroToEmpty();
    }

    public void SerializeN7_1(SocketIOLib.QuestionnaireApp.Models.Drink drink)
    {
        // When the type is 프리퀀시피저블드링크, none of the twenty per-drink properties are written: four
        // each for Soju, Beer, Wine, Makgeolli and Liquor.
        if (drink.N7.Type != SocketIOLib.QuestionnaireApp.Models.EDrinkingFreqType.프리퀀시피저블드링크)
        {
            // The ?. on each drink short-circuits the rest of the chain, ZeroToEmpty included. A
            // missing drink entry therefore stores null instead of a string, and NullToDefault
            // later turns that null into an empty string. Liquor feeds the Whiskey properties.
            _gq.Sojuj7_1 = drink.N7_1.Soju?.Cup.ToString().ZeroToEmpty();
            _gq.Sojuc7_1 = drink.N7_1.Soju?.Can.ToString().ZeroToEmpty();
            _gq.Sojub7_1 = drink.N7_1.Soju?.Bottle.ToString().ZeroToEmpty();
            _gq.Sojucc7_1 = drink.N7_1.Soju?.Cc.ToString().ZeroToEmpty();
            _gq.Beerj7_1 = drink.N7_1.Beer?.Cup.ToString().ZeroToEmpty();
            _gq.Beerc7_1 = drink.N7_1.Beer?.Can.ToString().ZeroToEmpty();
            _gq.Beerb7_1 = drink.N7_1.Beer?.Bottle.ToString().ZeroToEmpty();
            _gq.Beercc7_1 = drink.N7_1.Beer?.Cc.ToString().ZeroToEmpty();
            _gq.Winej7_1 = drink.N7_1.Wine?.Cup.ToString().ZeroToEmpty();
            _gq.Winec7_1 = drink.N7_1.Wine?.Can.ToString().ZeroToEmpty();
            _gq.Wineb7_1 = drink.N7_1.Wine?.Bottle.ToString().ZeroToEmpty();
            _gq.Winecc7_1 = drink.N7_1.Wine?.Cc.ToString().ZeroToEmpty();
            _gq.Makgeollij7_1 = drink.N7_1.Makgeolli?.Cup.ToString().ZeroToEmpty();
            _gq.Makgeollic7_1 = drink.N7_1.Makgeolli?.Can.ToString().ZeroToEmpty();
            _gq.Makgeollib7_1 = drink.N7_1.Makgeolli?.Bottle.ToString().ZeroToEmpty();
            _gq.Makgeollicc7_1 = drink.N7_1.Makgeolli?.Cc.ToString().ZeroToEmpty();
            _gq.Whiskeyj7_1 = drink.N7_1.Liquor?.Cup.ToString().ZeroToEmpty();
            _gq.Whiskeyc7_1 = drink.N7_1.Liquor?.Can.ToString().ZeroToEmpty();
            _gq.Whiskeyb7_1 = drink.N7_1.Liquor?.Bottle.ToString().ZeroToEmpty();
            _gq.Whiskeycc7_1 = drink.N7_1.Liquor?.Cc.ToString().ZeroToEmpty();
        }
    }

    public void SerializeN7_2(SocketIOLib.QuestionnaireApp.Models.Drink drink)
    {
        // Same gate and the same twenty-property layout as SerializeN7_1, reading N7_2. The gate
        // reads drink.N7.Type from the argument, not from the model, so it does not depend on
        // SerializeN7 having run first.
        if (drink.N7.Type != SocketIOLib.QuestionnaireApp.Models.EDrinkingFreqType.프리퀀시피저블드링크)
        {
            _gq.Sojuj7_2 = drink.N7_2.Soju?.Cup.ToString().ZeroToEmpty();
            _gq.Sojuc7_2 = drink.N7_2.Soju?.Can.ToString().ZeroToEmpty();
            _gq.Sojub7_2 = drink.N7_2.Soju?.Bottle.ToString().ZeroToEmpty();
            _gq.Sojucc7_2 = drink.N7_2.Soju?.Cc.ToString().ZeroToEmpty();
            _gq.Beerj7_2 = drink.N7_2.Beer?.Cup.ToString().ZeroToEmpty();
            _gq.Beerc7_2 = drink.N7_2.Beer?.Can.ToString().ZeroToEmpty();
            _gq.Beerb7_2 = drink.N7_2.Beer?.Bottle.ToString().ZeroToEmpty();
            _gq.Beercc7_2 = drink.N7_2.Beer?.Cc.ToString().ZeroToEmpty();
            _gq.Winej7_2 = drink.N7_2.Wine?.Cup.ToString().ZeroToEmpty();
            _gq.Winec7_2 = drink.N7_2.Wine?.Can.ToString().ZeroToEmpty();
            _gq.Wineb7_2 = drink.N7_2.Wine?.Bottle.ToString().ZeroToEmpty();
            _gq.Winecc7_2 = drink.N7_2.Wine?.Cc.ToString().ZeroToEmpty();
            _gq.Makgeollij7_2 = drink.N7_2.Makgeolli?.Cup.ToString().ZeroToEmpty();
            _gq.Makgeollic7_2 = drink.N7_2.Makgeolli?.Can.ToString().ZeroToEmpty();
            _gq.Makgeollib7_2 = drink.N7_2.Makgeolli?.Bottle.ToString().ZeroToEmpty();
            _gq.Makgeollicc7_2 = drink.N7_2.Makgeolli?.Cc.ToString().ZeroToEmpty();
            _gq.Whiskeyj7_2 = drink.N7_2.Liquor?.Cup.ToString().ZeroToEmpty();
            _gq.Whiskeyc7_2 = drink.N7_2.Liquor?.Can.ToString().ZeroToEmpty();
            _gq.Whiskeyb7_2 = drink.N7_2.Liquor?.Bottle.ToString().ZeroToEmpty();
            _gq.Whiskeycc7_2 = drink.N7_2.Liquor?.Cc.ToString().ZeroToEmpty();
        }
    }

    public void SerializeN8(SocketIOLib.QuestionnaireApp.Models.Activity activity)
    {
        // Days, hours and minutes are stored as separate strings through plain ToString. Unlike
        // the drink amounts, they do not pass through ZeroToEmpty.
        _gq.Exday8_1 = activity.N8_1.ToString();
        _gq.Extime8_2 = activity.N8_2.Hours.ToString();
        _gq.Exmin8_2 = activity.N8_2.Minutes.ToString();
    }

    public void SerializeN9(SocketIOLib.QuestionnaireApp.Models.Activity activity)
    {
        _gq.Exday9_1 = activity.N9_1.ToString();
        _gq.Extime9_2 = activity.N9_2.Hours.ToString();
        _gq.Exmin9_2 = activity.N9_2.Minutes.ToString();
    }

    public void SerializeN10(SocketIOLib.QuestionnaireApp.Models.Activity activity)
    {
        // For N10 only a day count is recorded; there are no hour or minute properties.
        _gq.Exday10 = activity.N10.ToString();
    }

    public void SerializeAddExam(SocketIOLib.QuestionnaireApp.Models.AddExam addExam)
    {
        // All ten additional-exam answers go through ToYnRevString. N13_1 to N13_6 fill Noin3_1 to
        // Noin3_6.
        _gq.Noin1 = ConvertUtil.ToYnRevString(addExam.N11);
        _gq.Noin2 = ConvertUtil.ToYnRevString(addExam.N12);
        _gq.Noin3_1 = ConvertUtil.ToYnRevString(addExam.N13_1);
        _gq.Noin3_2 = ConvertUtil.ToYnRevString(addExam.N13_2);
        _gq.Noin3_3 = ConvertUtil.ToYnRevString(addExam.N13_3);
        _gq.Noin3_4 = ConvertUtil.ToYnRevString(addExam.N13_4);
        _gq.Noin3_5 = ConvertUtil.ToYnRevString(addExam.N13_5);
        _gq.Noin3_6 = ConvertUtil.ToYnRevString(addExam.N13_6);
        _gq.Noin4 = ConvertUtil.ToYnRevString(addExam.N14);
        _gq.Noin5 = ConvertUtil.ToYnRevString(addExam.N15);
    }

    public void NullToDefault()
    {
        // Reflects over the model type's public properties, so a newly added string property is
        // covered without changing this method. Properties of other types keep their null.
        foreach (var prop in typeof(ExamGenQuestionnaireModel).GetProperties())
        {
            // The && evaluates GetValue before checking the type, so each property is read even
            // when it is not a string.
            if (prop.GetValue(_gq) == null && prop.PropertyType == typeof(string))
            {
                prop.SetValue(_gq, "");
            }
        }
    }
}
