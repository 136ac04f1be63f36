/*
 * Builds the list of questionnaires that a patient's exam entries call for, and marks each one as
 * received or already written. GetKinds scans this list's own entries by Yuhyung code through
 * local helpers. All the helpers append to one shared kinds list in a fixed order: standard and
 * lifestyle entries first, then oral, then cancer. Received flags come from the order list passed
 * in. After every entry is added, the status flags set Written on all entries of the matching
 * kind.
 */
using SocketIOLib.QuestionnaireApp.Models;
using System.Collections.Generic;
using System.Linq;
using chsMain.Models;
using System;

namespace ClickSocketDaemon.Models
{
    public class ExamGumjinList : List<ExamGumJinModel>
    {
        public ExamGumjinList(IEnumerable<ExamGumJinModel> examGumJins) : base(examGumJins)
        {
        }

        public List<QuestionnaireKind> GetKinds(ExamStatusModel status, ExamGumjinOrderList orderList)
        {
            // Shared by the local functions below, so the order in which they are called at the
            // end of the method decides the order of the returned list.
            var kinds = new List<QuestionnaireKind>();

            void AddStandardQuestionnaire()
            {
                // Each flag is true if any ZZ entry carries it, so the three flags can come from
                // different ZZ entries.
                bool elderlyTarget = Exists(x => x.Yuhyung == "ZZ" && x.노인신체기능대상);
                bool depressionTarget = Exists(x => x.Yuhyung == "ZZ" && x.우울증대상);
                bool cognitiveTarget = Exists(x => x.Yuhyung == "ZZ" && x.인지기능대상);
                // A false flag yields an empty string, which the Where drops. For example,
                // depression and cognitive alone give ["depression", "cognitive"]. AddList is null
                // rather than empty when no flag is set.
                var additionalPhases = new List<string>
                {
                    elderlyTarget ? "elderly" : "",
                    depressionTarget ? "depression" : "",
                    cognitiveTarget ? "cognitive" : ""
                }.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();

                // IsReceived is true if an order exists for either A0 or A5, whichever of the two
                // caused this entry to be added.
                kinds.Add(new QuestionnaireKind()
                {
                    Kind = EQuestionnaireKind.Standard,
                    Name = "일반검진 문진표",
                    Type = EQuestionnaireType.Personal,
                    AddList = additionalPhases.Count > 0 ? additionalPhases : null,
                    IsReceived = orderList.IsReceived("A0") || orderList.IsReceived("A5")
                });
            }

            void AddOneStepQuestionnaire()
            {
                // The A0/A5 check and the P1 check are independent, so an exam having both yields
                // two Standard entries with the same Name.
                if (Exists(x => x.Yuhyung == "A0" || x.Yuhyung == "A5"))
                {
                    AddStandardQuestionnaire();
                }
                if (Exists(x => x.Yuhyung == "P1"))
                {
                    kinds.Add(new QuestionnaireKind()
                    {
                        Kind = EQuestionnaireKind.Standard,
                        Name = "일반검진 문진표",
                        Type = EQuestionnaireType.Personal,
                        IsReceived = orderList.IsReceived("P1")
                    });
                }
                // Matches any code that starts with E, and received likewise accepts any order
                // starting with E, not necessarily the same code.
                if (Exists(x => x.Yuhyung.StartsWith("E")))
                {
                    kinds.Add(new QuestionnaireKind()
                    {
                        Kind = EQuestionnaireKind.Standard,
                        Name = "영유아 문진표",
                        Type = EQuestionnaireType.Kid,
                        IsReceived = orderList.IsReceivedByStart("E")
                    });
                }
                // The lifestyle entry depends only on a ZZ entry's flag, while received needs an
                // order whose code is exactly ZZ.
                if (Exists(x => x.Yuhyung == "ZZ" && x.생활습관평가대상))
                {
                    kinds.Add(new QuestionnaireKind()
                    {
                        Kind = EQuestionnaireKind.Lifestyle,
                        Name = "생활습관 문진표",
                        Type = EQuestionnaireType.Personal,
                        IsReceived = orderList.IsReceived("ZZ")
                    });
                }
            }

            void AddOralQuestionnaire()
            {
                if (Exists(x => x.Yuhyung == "C0"))
                {
                    kinds.Add(new QuestionnaireKind()
                    {
                        Kind = EQuestionnaireKind.Oral,
                        Name = "구강검진 문진표",
                        Type = EQuestionnaireType.Personal,
                        IsReceived = orderList.IsReceived("C0")
                    });
                }
                if (Exists(x => x.Yuhyung == "Q1"))
                {
                    kinds.Add(new QuestionnaireKind()
                    {
                        Kind = EQuestionnaireKind.Oral,
                        Name = "구강검진(학교밖 청소년) 문진표",
                        Type = EQuestionnaireType.Student,
                        IsReceived = orderList.IsReceived("Q1")
                    });
                }
                // Find returns the first entry whose code starts with F, so when there are
                // several, Code carries only that first one's Yuhyung.
                var baby = Find(x => x.Yuhyung.StartsWith("F"));
                if (baby != null)
                {
                    kinds.Add(new QuestionnaireKind()
                    {
                        Kind = EQuestionnaireKind.Oral,
                        Name = "구강검진(영유아) 문진표",
                        Type = EQuestionnaireType.Student,
                        Code = baby.Yuhyung,
                        IsReceived = orderList.IsReceivedByStart("F")
                    });
                }
            }

            void AddCancerQuestionnaire()
            {
                // At most one Cancer entry is added, however many entries start with D.
                if (Exists(x => x.Yuhyung.StartsWith("D")))
                {
                    kinds.Add(new QuestionnaireKind()
                    {
                        Kind = EQuestionnaireKind.Cancer,
                        Name = "암검진 문진표",
                        Type = EQuestionnaireType.Personal,
                        IsReceived = orderList.IsReceivedByStart("D")
                    });
                }
            }

            AddOneStepQuestionnaire();
            AddOralQuestionnaire();
            AddCancerQuestionnaire();

            // A null status makes every comparison false, so no entry is marked written; a flag
            // that is not true also leaves its kind unmarked.
            if (status?.GeneralQn == true)
                UpdateWritten(kinds, EQuestionnaireKind.Standard);
            if (status?.CancerQn == true)
                UpdateWritten(kinds, EQuestionnaireKind.Cancer);
            if (status?.OralQn == true)
                UpdateWritten(kinds, EQuestionnaireKind.Oral);
            if (status?.LifestyleQn == true)
                UpdateWritten(kinds, EQuestionnaireKind.Lifestyle);

            return kinds;
        }

        /// <summary>
        /// Marks every entry of the kind, so GeneralQn sets Written on the A0/A5, P1 and E-prefixed
        /// Standard entries together.
        /// </summary>
        private void UpdateWritten(List<QuestionnaireKind> kinds, EQuestionnaireKind kind)
        {
            kinds.FindAll(k => k.Kind == kind).ForEach(k => k.Written = true);
        }
    }
}
