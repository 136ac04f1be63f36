/*
 * Converts one flat ExamGenQuestionnaireModel record into a nested GetQuestionnaireResult, all
 * inside the constructor, with GetResult only handing back what was built. The record's numbered
 * fields are grouped into the History (N1 to N3), Smoking (N4 to N6), Drink (N7), Activity (N8 to
 * N10) and AddExam (N11 to N15) sections, each value passing through a ConvertUtil helper. Several
 * answers gate their follow-ups: smoking detail is read only when its parent answer converts to
 * true, quit years only when the smoker flag is false, and drink amounts only when a drinking
 * frequency type is chosen. The AddExam section depends on the constructor's flag and must stay
 * last, because the constructor returns early before it.
 */
using chsMain.Models;
using SocketIOLib.QuestionnaireApp.Models;
using System;

namespace ClickSocketDaemon.Lib.Serializers
{
    /// <summary>
    /// Holds one converted questionnaire per instance, so a new instance is needed for each source
    /// record or flag value.
    /// </summary>
    public class GqDeserializer
    {
        /// <summary>
        /// Created at declaration rather than in the constructor, so GetResult returns an object,
        /// not null, even when the constructor exits at its first check; the constructor then fills
        /// its sections in place.
        /// </summary>
        private GetQuestionnaireResult q = new GetQuestionnaireResult();
        
        /// <summary>
        /// isAddExam only decides whether AddExam is filled; every other section is read the same
        /// way whatever its value.
        /// </summary>
        public GqDeserializer(ExamGenQuestionnaireModel gen, bool isAddExam)
        {
            // With a null record the method stops here, so none of the sections below are assigned
            // and q keeps whatever defaults GetQuestionnaireResult gives a new instance.
            if (gen == null) return;
            //이력질문서 N1
            q.History = new History
            {
                N1 = new HistoryN1
                {
                    Stroke = new HistoryN1Result
                    {
                        Diagnosis = ConvertUtil.ToBool(gen.Dis1_1),
                        DrugTherapy = ConvertUtil.ToBool(gen.Med1_1)
                    },
                    Angina = new HistoryN1Result
                    {
                        Diagnosis = ConvertUtil.ToBool(gen.Dis1_2),
                        DrugTherapy = ConvertUtil.ToBool(gen.Med1_2)
                    },
                    Hypertension = new HistoryN1Result
                    {
                        Diagnosis = ConvertUtil.ToBool(gen.Dis1_3),
                        DrugTherapy = ConvertUtil.ToBool(gen.Med1_3)
                    },
                    Diabetes = new HistoryN1Result
                    {
                        Diagnosis = ConvertUtil.ToBool(gen.Dis1_4),
                        DrugTherapy = ConvertUtil.ToBool(gen.Med1_4)
                    },
                    Dyslipidemia = new HistoryN1Result
                    {
                        Diagnosis = ConvertUtil.ToBool(gen.Dis1_5),
                        DrugTherapy = ConvertUtil.ToBool(gen.Med1_5)
                    },
                    PT = new HistoryN1Result
                    {
                        Diagnosis = ConvertUtil.ToBool(gen.Dis1_6),
                        DrugTherapy = ConvertUtil.ToBool(gen.Med1_6)
                    },
                    Others = new HistoryN1Result
                    {
                        Diagnosis = ConvertUtil.ToBool(gen.Dis1_7),
                        DrugTherapy = ConvertUtil.ToBool(gen.Med1_7)
                    }
                },
                //이력질문서 N2
                N2 = new HistoryN2
                {
                    Stroke = ConvertUtil.ToBool(gen.Dis2_1),
                    Angina = ConvertUtil.ToBool(gen.Dis2_2),
                    Hypertension = ConvertUtil.ToBool(gen.Dis2_3),
                    Diabetes = ConvertUtil.ToBool(gen.Dis2_4),
                    Others = ConvertUtil.ToBool(gen.Dis2_5)
                },
                //이력질문서 N3
                N3 = (EHistoryN3)ConvertUtil.ToInt(gen.Dis3)
            };
            //흡연 N4
            q.Smoking = new Smoking
            {
                N4 = ConvertUtil.ToYnBool(gen.Smoking4)
            };
            // N4_1 is assigned only inside this branch, so when N4 converts to false it stays at
            // its default and the 4_1 fields of the record are never read.
            if (q.Smoking.N4)
            {
                // The smoker flag is converted with ToYnRevBool, unlike N4, which uses ToYnBool,
                // so the two are not read the same way and should not be swapped.
                q.Smoking.N4_1 = new SmokingResult 
                {
                    Smoking = ConvertUtil.ToYnRevBool(gen.Smoking4_1),
                    Term = new SmokingTerm
                    {
                        TotalYears = ConvertUtil.ToInt(gen.SmokingTotal4_1),
                        Cigarettes = ConvertUtil.ToInt(gen.Smokingg4_1)
                    }
                };
                // QuitYears is read only when the converted smoker flag is false; when it is true,
                // Smokingy4_1 is ignored and QuitYears keeps the default set by new SmokingTerm.
                if (!q.Smoking.N4_1.Smoking)
                {
                    q.Smoking.N4_1.Term.QuitYears = ConvertUtil.ToInt(gen.Smokingy4_1);
                }
            }
            //흡연 N5
            q.Smoking.N5 = ConvertUtil.ToYnBool(gen.Smoking5);
            // Same gating as N4, applied to the fields ending in 5 and 5_1: N5_1 exists only when
            // N5 is true.
            if (q.Smoking.N5)
            {
                q.Smoking.N5_1 = new SmokingResult 
                {
                    Smoking = ConvertUtil.ToYnRevBool(gen.Smoking5_1),
                    Term = new SmokingTerm
                    {
                        TotalYears = ConvertUtil.ToInt(gen.SmokingTotal5_1),
                        Cigarettes = ConvertUtil.ToInt(gen.Smokingg5_1)
                    }
                };
                // As with N4_1, Smokingy5_1 feeds QuitYears only when the N5_1 smoker flag is
                // false.
                if (!q.Smoking.N5_1.Smoking)
                {
                    q.Smoking.N5_1.Term.QuitYears = ConvertUtil.ToInt(gen.Smokingy5_1);
                }
            }
            //흡연 N6
            q.Smoking.N6 = ConvertUtil.ToYnBool(gen.Smoking6);
            // N6_1 is left unassigned unless N6 converts to true.
            if (q.Smoking.N6)
            {
                // A cast from int to an enum is not checked in C#, so whatever ToInt returns is
                // stored even if SmokingN6d1 has no member with that value.
                q.Smoking.N6_1 = (SmokingN6d1)ConvertUtil.ToInt(gen.Smoking6_1);
            }
            //음주 N7
            q.Drink = new Drink
            {
                N7 = new DrinkN7
                {
                    Type = (EDrinkingFreqType)ConvertUtil.ToInt(gen.AlcoholJugi),
                },
            };
            //음주 N7.type (음주일경우)
            if (q.Drink.N7.Type != EDrinkingFreqType.None)
            {
                // The (int?) cast gives the conditional a nullable type, so a null Alcohol7 stays
                // null and a missing answer is kept apart from a converted one. Unlike the amounts
                // below, a non-null value is not passed through ZeroToNull, so a converted 0 is
                // stored as 0.
                q.Drink.N7.Frequency = (gen.Alcohol7 == null ? (int?)null : ConvertUtil.ToInt(gen.Alcohol7));
                // Each amount is null when its source field is null; otherwise the field goes
                // through ToInt and then ZeroToNull. The field suffixes follow a fixed pattern, j
                // to Cup, c to Can, b to Bottle and cc to Cc, with the 7_1 fields feeding N7_1.
                // Liquor reads the Whiskey fields, so a new drink kind needs four fields of its
                // own in both this block and N7_2.
                q.Drink.N7_1 = new DrinkingKind
                {
                    Soju = new DrinkingFrequency
                    {
                        Cup = (gen.Sojuj7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Sojuj7_1))),
                        Can = (gen.Sojuc7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Sojuc7_1))),
                        Bottle = (gen.Sojub7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Sojub7_1))),
                        Cc = (gen.Sojucc7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Sojucc7_1))),
                    },
                    Beer = new DrinkingFrequency
                    {
                        Cup = (gen.Beerj7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Beerj7_1))),
                        Can = (gen.Beerc7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Beerc7_1))),
                        Bottle = (gen.Beerb7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Beerb7_1))),
                        Cc = (gen.Beercc7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Beercc7_1))),
                    },
                    Wine = new DrinkingFrequency
                    {
                        Cup = (gen.Winej7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Winej7_1))),
                        Can = (gen.Winec7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Winec7_1))),
                        Bottle = (gen.Wineb7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Wineb7_1))),
                        Cc = (gen.Winecc7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Winecc7_1))),
                    },
                    Makgeolli = new DrinkingFrequency
                    {
                        Cup = (gen.Makgeollij7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Makgeollij7_1))),
                        Can = (gen.Makgeollic7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Makgeollic7_1))),
                        Bottle = (gen.Makgeollib7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Makgeollib7_1))),
                        Cc = (gen.Makgeollicc7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Makgeollicc7_1))),
                    },
                    Liquor = new DrinkingFrequency
                    {
                        Cup = (gen.Whiskeyj7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Whiskeyj7_1))),
                        Can = (gen.Whiskeyc7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Whiskeyc7_1))),
                        Bottle = (gen.Whiskeyb7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Whiskeyb7_1))),
                        Cc = (gen.Whiskeycc7_1 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Whiskeycc7_1))),
                    }
                };
                // Same shape as N7_1, built from the fields ending in 7_2. When Type is None,
                // Frequency, N7_1 and N7_2 all stay unassigned and none of these fields are read.
                q.Drink.N7_2 = new DrinkingKind
                {
                    Soju = new DrinkingFrequency
                    {
                        Cup = (gen.Sojuj7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Sojuj7_2))),
                        Can = (gen.Sojuc7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Sojuc7_2))),
                        Bottle = (gen.Sojub7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Sojub7_2))),
                        Cc = (gen.Sojucc7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Sojucc7_2))),
                    },
                    Beer = new DrinkingFrequency
                    {
                        Cup = (gen.Beerj7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Beerj7_2))),
                        Can = (gen.Beerc7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Beerc7_2))),
                        Bottle = (gen.Beerb7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Beerb7_2))),
                        Cc = (gen.Beercc7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Beercc7_2))),
                    },
                    Wine = new DrinkingFrequency
                    {
                        Cup = (gen.Winej7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Winej7_2))),
                        Can = (gen.Winec7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Winec7_2))),
                        Bottle = (gen.Wineb7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Wineb7_2))),
                        Cc = (gen.Winecc7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Winecc7_2))),
                    },
                    Makgeolli = new DrinkingFrequency
                    {
                        Cup = (gen.Makgeollij7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Makgeollij7_2))),
                        Can = (gen.Makgeollic7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Makgeollic7_2))),
                        Bottle = (gen.Makgeollib7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Makgeollib7_2))),
                        Cc = (gen.Makgeollicc7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Makgeollicc7_2))),
                    },
                    Liquor = new DrinkingFrequency
                    {
                        Cup = (gen.Whiskeyj7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Whiskeyj7_2))),
                        Can = (gen.Whiskeyc7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Whiskeyc7_2))),
                        Bottle = (gen.Whiskeyb7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Whiskeyb7_2))),
                        Cc = (gen.Whiskeycc7_2 == null ? null : ConvertUtil.ZeroToNull(ConvertUtil.ToInt(gen.Whiskeycc7_2))),
                    }
                };
            }
            //신체활동 N8, N9, N10
            q.Activity = new Activity
            {
                N8_1 = ConvertUtil.ToInt(gen.Exday8_1),
                N8_2 = new ActivityTerm
                {
                    Hours = ConvertUtil.ToInt(gen.Extime8_2),
                    Minutes = ConvertUtil.ToInt(gen.Exmin8_2)
                },
                N9_1 = ConvertUtil.ToInt(gen.Exday9_1),
                N9_2 = new ActivityTerm
                {
                    Hours = ConvertUtil.ToInt(gen.Extime9_2),
                    Minutes = ConvertUtil.ToInt(gen.Exmin9_2)
                },
                N10 = ConvertUtil.ToInt(gen.Exday10)
            };
            // Activity is always built once the record is not null, with no gating on its answers.
            // When isAddExam is false the constructor ends here and AddExam stays unassigned, so
            // any section added below this line would be skipped in that case as well.
            if (!isAddExam) return;
            //추가검사 - N11~N15
            q.AddExam = new AddExam
            {
                N11 = ConvertUtil.ToYnRevBool(gen.Noin1),
                N12 = ConvertUtil.ToYnRevBool(gen.Noin2),
                N13_1 = ConvertUtil.ToYnRevBool(gen.Noin3_1),
                N13_2 = ConvertUtil.ToYnRevBool(gen.Noin3_2),
                N13_3 = ConvertUtil.ToYnRevBool(gen.Noin3_3),
                N13_4 = ConvertUtil.ToYnRevBool(gen.Noin3_4),
                N13_5 = ConvertUtil.ToYnRevBool(gen.Noin3_5),

                N13_6 = ConvertUtil.ToYnRevBool(gen.Noin3_6),
                N14 = ConvertUtil.ToYnRevBool(gen.Noin4),
                N15 = ConvertUtil.ToYnRevBool(gen.Noin5),
            };
        }

        /// <summary>
        /// Does no conversion and can be called any number of times.
        /// </summary>
        public GetQuestionnaireResult GetResult()
        {
            // Each call returns the same object the constructor filled, so a change a caller makes
            // to it is seen by every later caller of this instance.
            return q;
        }
    }
}
