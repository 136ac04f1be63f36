/*
 * Converts between the cancer questionnaire types, SaveCancerDto and GetCancerResult, and the flat
 * ExamCancerQuestionnaireModel with its Sel* columns. Serialize flattens the nested N1–N15
 * sections into columns and turns the Kg and Age numbers into text. It then sends the result
 * through NullToDefault, so any readable, writable string property left null is stored as an empty
 * string. Deserialize rebuilds the nested shape and treats empty text as a missing number or a
 * missing section, so the empty strings written by Serialize read back as nulls. The class keeps
 * no state, so one instance can serve any number of calls in any order.
 */
using elratiaMain.Models;
using SocketIOLib.QuestionnaireApp.Models;
using System.Reflection;

namespace ClickSocketDaemon.Lib.Serializers
{
    /// <summary>
    /// Its empty constructor sets nothing, and neither method reads or writes fields.
    /// </summary>
    public class CancerSerializer
    {
        public CancerSerializer()
        {
        }

        /// <summary>
        /// Walks the public properties of the compile-time type T, not the runtime type, so a
        /// property found only on a derived runtime object is not visited. Each readable, writable
        /// string property whose value is null is set to ""; properties of any other type, and
        /// strings that are already non-null, are left as they are. The same object is changed in
        /// place and returned.
        /// </summary>
        public T NullToDefault<T>(T model) where T : class
        {
            foreach (var property in typeof(T).GetProperties())
            {
                // GetValue needs a getter and SetValue needs a setter, and the type test keeps ""
                // from being written into a property that cannot hold a string, which SetValue
                // would reject.
                if (property.CanRead && property.CanWrite &&
                    property.GetValue(model) == null &&
                    property.PropertyType == typeof(string))
                {
                    // Example: a null Kg leaves Sel2Text null in Serialize; here it becomes "",
                    // which Deserialize later reads back as Kg = null.
                    property.SetValue(model, "");
                }
            }
            return model;
        }

        /// <summary>
        /// Requires dto and its sections N1 through N8 to be non-null, because their members are
        /// read without ?. and a null one throws NullReferenceException. The N3 sub-items (Stomach
        /// through Etc) and the sections N9 and N10 may be null; the columns they feed then start
        /// as null. N11 to N15 are copied unchanged.
        /// </summary>
        public ExamCancerQuestionnaireModel Serialize(SaveCancerDto dto)
        {
            // Numbers become text here, so a Kg of 72 is stored as Sel2Text "72". A null Kg, or a
            // null N9 or N10 (or a null Age inside them), leaves Sel2Text, Sel9_Age or Sel10_Age
            // null until NullToDefault runs.
            var result = new ExamCancerQuestionnaireModel
            {
                Eiauto = dto.EiAuto,
                Sel1 = dto.N1.Has,
                Sel1Text = dto.N1.Symptom,
                Sel2 = dto.N2.Has,
                Sel2Text = dto.N2.Kg?.ToString(),
                Sel3_GC = dto.N3.Stomach?.Has,
                Sel3_GC_Me = dto.N3.Stomach?.Self,
                Sel3_GC_Parents = dto.N3.Stomach?.Parents,
                Sel3_GC_Bro = dto.N3.Stomach?.Brother,
                Sel3_GC_Sis = dto.N3.Stomach?.Sister,
                Sel3_GC_Kids = dto.N3.Stomach?.Children,
                Sel3_BC = dto.N3.Breast?.Has,
                Sel3_BC_Me = dto.N3.Breast?.Self,
                Sel3_BC_Parents = dto.N3.Breast?.Parents,
                Sel3_BC_Bro = dto.N3.Breast?.Brother,
                Sel3_BC_Sis = dto.N3.Breast?.Sister,
                Sel3_BC_Kids = dto.N3.Breast?.Children,
                Sel3_CRC = dto.N3.Colon?.Has,
                Sel3_CRC_Me = dto.N3.Colon?.Self,
                Sel3_CRC_Parents = dto.N3.Colon?.Parents,
                Sel3_CRC_Bro = dto.N3.Colon?.Brother,
                Sel3_CRC_Sis = dto.N3.Colon?.Sister,
                Sel3_CRC_Kids = dto.N3.Colon?.Children,
                Sel3_HCC = dto.N3.Liver?.Has,
                Sel3_HCC_Me = dto.N3.Liver?.Self,
                Sel3_HCC_Parents = dto.N3.Liver?.Parents,
                Sel3_HCC_Bro = dto.N3.Liver?.Brother,
                Sel3_HCC_Sis = dto.N3.Liver?.Sister,
                Sel3_HCC_Kids = dto.N3.Liver?.Children,
                Sel3_CC = dto.N3.Cervical?.Has,
                Sel3_CC_Me = dto.N3.Cervical?.Self,
                Sel3_CC_Parents = dto.N3.Cervical?.Parents,
                Sel3_CC_Bro = dto.N3.Cervical?.Brother,
                Sel3_CC_Sis = dto.N3.Cervical?.Sister,
                Sel3_CC_Kids = dto.N3.Cervical?.Children,
                Sel3_LC = dto.N3.Lung?.Has,
                Sel3_LC_Me = dto.N3.Lung?.Self,
                Sel3_LC_Parents = dto.N3.Lung?.Parents,
                Sel3_LC_Bro = dto.N3.Lung?.Brother,
                Sel3_LC_Sis = dto.N3.Lung?.Sister,
                Sel3_LC_Kids = dto.N3.Lung?.Children,
                Sel3_Other = dto.N3.Etc?.Has,
                Sel3_Other_Me = dto.N3.Etc?.Self,
                Sel3_Other_Parents = dto.N3.Etc?.Parents,
                Sel3_Other_Bro = dto.N3.Etc?.Brother,
                Sel3_Other_Sis = dto.N3.Etc?.Sister,
                Sel3_Other_Kids = dto.N3.Etc?.Children,
                Sel3_Otherkind = dto.N3.Etc?.Kind,
                Sel4_1 = dto.N4.WeJoyung,
                Sel4_2 = dto.N4.WeNesigyung,
                Sel4_3 = dto.N4.Yubang,
                Sel4_4 = dto.N4.DaejangJamhyul,
                Sel4_5 = dto.N4.DaejangNesigyung,
                Sel4_6 = dto.N4.JagungGyungbu,
                Sel4_7 = dto.N4.PyeHyungbuCT,
                Sel4_8 = dto.N4.GanChoumpa,
                Sel5 = dto.N5.Has,
                Sel5_1_Chk = dto.N5.Wegueyang,
                Sel5_2_Chk = dto.N5.Weyum,
                Sel5_3_Chk = dto.N5.Jangsangpi,
                Sel5_4_Chk = dto.N5.Weyongjong,
                Sel5_5_Chk = dto.N5.Etc,
                Sel6 = dto.N6.Has,
                Sel6_1_Chk = dto.N6.Daejangyongjong,
                Sel6_2_Chk = dto.N6.Daejangyeom,
                Sel6_3_Chk = dto.N6.Cron,
                Sel6_4_Chk = dto.N6.Chijil,
                Sel6_5_Chk = dto.N6.Etc,
                Sel7 = dto.N7.Has,
                Sel7_1_Chk = dto.N7.BGanyum,
                Sel7_2_Chk = dto.N7.MansungB,
                Sel7_3_Chk = dto.N7.MansungC,
                Sel7_4_Chk = dto.N7.Gangyungbyun,
                Sel7_5_Chk = dto.N7.Etc,
                Sel8 = dto.N8.Has,
                Sel8_1_Chk = dto.N8.MansungPye,
                Sel8_2_Chk = dto.N8.Pyegulhack,
                Sel8_3_Chk = dto.N8.Pyegyuljul,
                Sel8_4_Chk = dto.N8.GanjilPye,
                Sel8_5_Chk = dto.N8.Jinpye,
                Sel8_6_Chk = dto.N8.Etc,
                Sel9 = dto.N9?.Has,
                Sel9_Age = dto.N9?.Age?.ToString(),
                Sel10 = dto.N10?.State,
                Sel10_Age = dto.N10?.Age?.ToString(),
                Sel11 = dto.N11,
                Sel12 = dto.N12,
                Sel13 = dto.N13,
                Sel14 = dto.N14,
                Sel15 = dto.N15,
            };

            // Applied last so that the nulls left by the ?. chains above are stored as "" for
            // string columns; for example, N9 = null gives Sel9 = "" and Sel9_Age = "".
            return NullToDefault(result);
        }

        /// <summary>
        /// Expects a non-null model. A numeric text column is parsed with int.Parse only when it is
        /// neither null nor empty, so "" or null gives null and "72" gives 72, while " " or "72.5"
        /// throws FormatException. Sections N1 to N8 and all seven N3 family entries are always
        /// created, even when every column behind them is null. So the result has no nulls there,
        /// even when the saved dto did.
        /// </summary>
        public GetCancerResult Deserialize(ExamCancerQuestionnaireModel model)
        {
            // N9 and N10 become null only when both of their columns are null or empty. Traced
            // through Serialize, N9 = null gives Sel9 "" and Sel9_Age "", which reads back as N9 =
            // null. An N9 with a non-empty Has and a null Age gives that Has plus Sel9_Age "",
            // which reads back as the same Has with Age null. String columns that NullToDefault
            // turned into "" are copied back as "", not null.
            return new GetCancerResult
            {
                N1 = new ICancerN1
                {
                    Has = model.Sel1,
                    Symptom = model.Sel1Text
                },
                N2 = new ICancerN2
                {
                    Has = model.Sel2,
                    Kg = string.IsNullOrEmpty(model.Sel2Text) ? (int?)null : int.Parse(model.Sel2Text)
                },
                N3 = new ICancerN3
                {
                    Stomach = new ICancerHasFamily
                    {
                        Has = model.Sel3_GC,
                        Self = model.Sel3_GC_Me,
                        Parents = model.Sel3_GC_Parents,
                        Brother = model.Sel3_GC_Bro,
                        Sister = model.Sel3_GC_Sis,
                        Children = model.Sel3_GC_Kids
                    },
                    Breast = new ICancerHasFamily
                    {
                        Has = model.Sel3_BC,
                        Self = model.Sel3_BC_Me,
                        Parents = model.Sel3_BC_Parents,
                        Brother = model.Sel3_BC_Bro,
                        Sister = model.Sel3_BC_Sis,
                        Children = model.Sel3_BC_Kids
                    },
                    Colon = new ICancerHasFamily
                    {
                        Has = model.Sel3_CRC,
                        Self = model.Sel3_CRC_Me,
                        Parents = model.Sel3_CRC_Parents,
                        Brother = model.Sel3_CRC_Bro,
                        Sister = model.Sel3_CRC_Sis,
                        Children = model.Sel3_CRC_Kids
                    },
                    Liver = new ICancerHasFamily
                    {
                        Has = model.Sel3_HCC,
                        Self = model.Sel3_HCC_Me,
                        Parents = model.Sel3_HCC_Parents,
                        Brother = model.Sel3_HCC_Bro,
                        Sister = model.Sel3_HCC_Sis,
                        Children = model.Sel3_HCC_Kids
                    },
                    Cervical = new ICancerHasFamily
                    {
                        Has = model.Sel3_CC,
                        Self = model.Sel3_CC_Me,
                        Parents = model.Sel3_CC_Parents,
                        Brother = model.Sel3_CC_Bro,
                        Sister = model.Sel3_CC_Sis,
                        Children = model.Sel3_CC_Kids
                    },
                    Lung = new ICancerHasFamily
                    {
                        Has = model.Sel3_LC,
                        Self = model.Sel3_LC_Me,
                        Parents = model.Sel3_LC_Parents,
                        Brother = model.Sel3_LC_Bro,
                        Sister = model.Sel3_LC_Sis,
                        Children = model.Sel3_LC_Kids
                    },
                    Etc = new EtcCancerHasFamily
                    {
                        Has = model.Sel3_Other,
                        Self = model.Sel3_Other_Me,
                        Parents = model.Sel3_Other_Parents,
                        Brother = model.Sel3_Other_Bro,
                        Sister = model.Sel3_Other_Sis,
                        Children = model.Sel3_Other_Kids,
                        Kind = model.Sel3_Otherkind
                    }
                },
                N4 = new ICancerN4
                {
                    WeJoyung = model.Sel4_1,
                    WeNesigyung = model.Sel4_2,
                    Yubang = model.Sel4_3,
                    DaejangJamhyul = model.Sel4_4,
                    DaejangNesigyung = model.Sel4_5,
                    JagungGyungbu = model.Sel4_6,
                    PyeHyungbuCT = model.Sel4_7,
                    GanChoumpa = model.Sel4_8
                },
                N5 = new ICancerN5
                {
                    Has = model.Sel5,
                    Wegueyang = model.Sel5_1_Chk,
                    Weyum = model.Sel5_2_Chk,
                    Jangsangpi = model.Sel5_3_Chk,
                    Weyongjong = model.Sel5_4_Chk,
                    Etc = model.Sel5_5_Chk
                },
                N6 = new ICancerN6
                {
                    Has = model.Sel6,
                    Daejangyongjong = model.Sel6_1_Chk,
                    Daejangyeom = model.Sel6_2_Chk,
                    Cron = model.Sel6_3_Chk,
                    Chijil = model.Sel6_4_Chk,
                    Etc = model.Sel6_5_Chk
                },
                N7 = new ICancerN7
                {
                    Has = model.Sel7,
                    BGanyum = model.Sel7_1_Chk,
                    MansungB = model.Sel7_2_Chk,
                    MansungC = model.Sel7_3_Chk,
                    Gangyungbyun = model.Sel7_4_Chk,
                    Etc = model.Sel7_5_Chk
                },
                N8 = new ICancerN8
                {
                    Has = model.Sel8,
                    MansungPye = model.Sel8_1_Chk,
                    Pyegulhack = model.Sel8_2_Chk,
                    Pyegyuljul = model.Sel8_3_Chk,
                    GanjilPye = model.Sel8_4_Chk,
                    Jinpye = model.Sel8_5_Chk,
                    Etc = model.Sel8_6_Chk
                },
                N9 = string.IsNullOrEmpty(model.Sel9) && string.IsNullOrEmpty(model.Sel9_Age) ? null : new ICancerN9
                {
                    Has = model.Sel9,
                    Age = string.IsNullOrEmpty(model.Sel9_Age) ? (int?)null 
                        : int.Parse(model.Sel9_Age)
                },
                N10 = string.IsNullOrEmpty(model.Sel10) && string.IsNullOrEmpty(model.Sel10_Age) ? null : new ICancerN10
                {
                    State = model.Sel10,
                    Age = string.IsNullOrEmpty(model.Sel10_Age) ? (int?)null
                        : int.Parse(model.Sel10_Age)
                },
                N11 = model.Sel11,
                N12 = model.Sel12,
                N13 = model.Sel13,
                N14 = model.Sel14,
                N15 = model.Sel15,
            };
        }
    }
}
