/*
 * Exercises questionnaire reading and saving both over the socket and directly on the model
 * classes. The socket tests seed the exam database with Sql under fixed test ids, emit events into
 * a dedicated room through Hs, and check both the JSON replies and the stored columns. Reset
 * clears the listed tables for the given ids, so each socket test starts without leftover rows.
 * The last two tests build model objects in memory and check kind selection, the
 * general-questionnaire reader and the lifestyle serializer without the server.
 */
using System;
using System.Linq;
using chsMain.Models;
using ClickSocketDaemon.Lib.Serializers;
using ClickSocketDaemon.Models;
using ClickSocketDaemon.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SocketIOLib.QuestionnaireApp.Models;
using Xunit;
using static ClickSocketDaemon.Tests.TestSupport;

namespace ClickSocketDaemon.Tests
{
    public class QuestionnaireTests
    {
        private const string Room = "room-hs-test";
        /// <summary>
        /// Formatted as yyyyMMdd to seed a reception dated the day before, which the reception list
        /// must leave out.
        /// </summary>
        private static readonly string Yesterday = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");

        /// <summary>
        /// A static constructor runs once before the class is first used, so every test here shares
        /// one connection to Room.
        /// </summary>
        static QuestionnaireTests() => Connect<ISockIOHsService>(Room);

        private static JToken Hs(string ev, object payload) => Emit("/hs", Room, ev, payload);

        private static void Reset(params int[] ei)
        {
            // Each entry pairs a table suffix with its column prefix; for example "gumjin:eg"
            // yields DELETE FROM exam_gumjin WHERE eg_eiauto IN @ei.
            foreach (var t in "status:es,gumjin:eg,general:gn,genquestionnaire:gq,depression:dp,coglmp:cg,smoking:sm,alcohol:al,exercise:ex,nutrition:nt,overweight:ow,cancerquestionnaire:cq".Split(','))
                Sql($"DELETE FROM exam_{t.Split(':')[0]} WHERE {t.Split(':')[1]}_eiauto IN @ei", new { ei }, "exam");
            // The order, reception and person tables key on other columns, so they are cleared
            // separately; the tests use the same number for ei_auto and ej_auto.
            Sql("DELETE FROM exam_gumjinorder WHERE go_ejauto IN @ei; DELETE FROM exam_jupsu WHERE ej_auto IN @ei; DELETE FROM exam_injuk WHERE ei_auto IN @ei", new { ei }, "exam");
        }

        /// <summary>
        /// Seeds a person, a reception whose ej_auto equals the person id and whose in-date equals
        /// ymd, and one exam-type row; dc "0" and type "A0" are the defaults.
        /// </summary>
        private static void Reception(int ei, string name, string ymd, string dc = "0", string yuhyung = "A0") =>
            Sql(@"INSERT INTO exam_injuk (ei_auto, ei_name, ei_jindan_target, ei_birth, ei_sex) VALUES (@ei, @name, '일반', '19500307', 'M');
INSERT INTO exam_jupsu (ej_auto, ej_eiauto, ej_ymd, ej_dc, ej_indate) VALUES (@ei, @ei, @ymd, @dc, @ymd);
INSERT INTO exam_gumjin (eg_eiauto, eg_yuhyung) VALUES (@ei, @yuhyung)", new { ei, name, ymd, dc, yuhyung }, "exam");

        /// <summary>
        /// Gives null when the id is not in today's reception list.
        /// </summary>
        private static JToken Patient(int ei) => Hs("getReceiptionPatients", new { }).FirstOrDefault(p => (int)p["eiAuto"] == ei);

        /// <summary>
        /// Flattens each kind to kind/name/type/addList/isReceived/written, space-separated;
        /// addList prints as compact JSON, so an absent list shows as null.
        /// </summary>
        private static string Kinds(JToken p) => string.Join(" ", p["kinds"].Select(k =>
            $"{k["kind"]}/{k["name"]}/{k["type"]}/{k["addList"].ToString(Formatting.None)}/{k["isReceived"]}/{k["written"]}"));

        [Fact]
        public void Reception_list_gives_todays_patients_with_kinds_received_written_diagnose_and_lifestyle_status()
        {
            Reset(990101, 990102, 990103, 990104);
            Reception(990101, "HS접수일", Today);
            // The one with dc "1" and the one dated yesterday are both asserted absent from the
            // list.
            Reception(990102, "HS취소", Today, "1");
            Reception(990103, "HS어제", Yesterday);
            Reception(990104, "HS영유아", Today, yuhyung: "E1");
            // Patient 990101 gets a ZZ row with the elderly, cognitive and lifestyle flags, plus a
            // D1 row. The orders cover A0 and ZZ for it and E2 for 990104. Status marks the
            // general and lifestyle questionnaires as written, and exam_general holds the diagnose
            // answers.
            Sql(@"INSERT INTO exam_gumjin (eg_eiauto, eg_yuhyung, eg_noin, eg_cognitive, eg_lifestyle) VALUES (990101, 'ZZ', 1, 1, 1), (990101, 'D1', 0, 0, 0);
INSERT INTO exam_gumjinorder (go_ejauto, go_yuhyung) VALUES (990101, 'A0'), (990101, 'ZZ'), (990104, 'E2');
INSERT INTO exam_status (es_eiauto, es_generalqn, es_lifestyleqn, es_lifestyle_smoking, es_lifestyle_alcohol) VALUES (990101, 1, 1, '1', '2');
INSERT INTO exam_general (gn_eiauto, gn_j_smoking, gn_j_alcohol, gn_j_exercise) VALUES (990101, '2', '1', '2')", null, "exam");

            var list = Hs("getReceiptionPatients", new { });
            Assert.DoesNotContain(list, p => (int)p["eiAuto"] == 990102 || (int)p["eiAuto"] == 990103);
            var p1 = list.Single(p => (int)p["eiAuto"] == 990101);
            Assert.Equal("HS접수일|일반|1950.03.07|M|990101", $"{p1["name"]}|{p1["targetName"]}|{p1["birthday"]}|{p1["sex"]}|{p1["ejAuto"]}");
            // Traced for 990101: kind 0 is received through the A0 order and written through
            // es_generalqn, and its add list comes from the ZZ flags. Kind 1 comes from the
            // lifestyle flag. Kind 3 comes from the D1 row, which has no order and no status flag,
            // so both end in False.
            Assert.Equal("0/일반검진 문진표/0/[\"elderly\",\"cognitive\"]/True/True 1/생활습관 문진표/0/null/True/True 3/암검진 문진표/0/null/False/False", Kinds(p1));
            // Stored diagnose codes '2', '1', '2' read as True, False, True.
            Assert.Equal("True False True", $"{p1["diagnose"]["smoking"]} {p1["diagnose"]["drinking"]} {p1["diagnose"]["exercise"]}");
            var ls = p1["status"]["lifestyle"];
            // The set lifestyle codes for smoking and alcohol both read True, whatever their
            // value, while the unset ones read False.
            Assert.Equal("True|True True False False False", $"{p1["status"]["generalQn"]}|{ls["smoking"]} {ls["drinking"]} {ls["exercise"]} {ls["nutrition"]} {ls["overweight"]}");

            var p4 = list.Single(p => (int)p["eiAuto"] == 990104);
            // The E2 order counts as received for the E1 exam; with no status row, written is
            // False.
            Assert.Equal("0/영유아 문진표/1/null/True/False", Kinds(p4));
            // Without status or exam_general rows, every flag reads False.
            Assert.Equal("False False False False", $"{p4["status"]["generalQn"]} {p4["status"]["lifestyle"]["smoking"]} {p4["diagnose"]["smoking"]} {p4["diagnose"]["exercise"]}");
        }

        [Fact]
        public void Saved_general_questionnaire_reads_back_and_marks_the_reception_written()
        {
            Reset(990111);
            Reception(990111, "HS문진", Today);
            var no = new { diagnosis = false, drugTherapy = false };
            var q = JObject.FromObject(new
            {
                eiAuto = 990111,
                history = new { n1 = new { stroke = new { diagnosis = true, drugTherapy = true }, angina = no, hypertension = new { diagnosis = true, drugTherapy = false }, diabetes = no, dyslipidemia = no, pt = no, others = no }, n2 = new { diabetes = true }, n3 = 2 },
                smoking = new { n4 = true, n4_1 = new { smoking = false, term = new { totalYears = 10, cigarettes = 20, quitYears = 3 } }, n5 = false, n6 = true, n6_1 = 3 },
                drink = new { n7 = new { type = 1, frequency = 2 }, n7_1 = new { soju = new { cup = 3, bottle = 0 } }, n7_2 = new { beer = new { can = 2 } } },
                activity = new { n8_1 = 3, n8_2 = new { hours = 1, minutes = 30 }, n9_1 = 2, n9_2 = new { hours = 0, minutes = 45 }, n10 = 5 },
                isAddExam = true,
                addExam = new { n11 = true, n13_2 = true },
                depression = new { n1 = "1", n9 = "3" },
                cognitive = new { n1 = "2", n15 = "1" },
            });
            // Because CONCAT_WS skips NULLs, each empty slot is an empty string: the zero soju
            // bottle count and the unsent n5_1. Stored yes/no codes are "2" for n4 true and "2"
            // for n4_1.smoking false, and the reception's eg_question becomes 1.
            Assert.Equal("success", (string)Hs("saveQuestionnaire", q)["result"]);
            Assert.Equal("2,2,,1,2,,1", Scalar<string>(@"SELECT CONCAT_WS(',', gq_smoking4, gq_smoking4_1, gq_sojub7_1, gq_noin1, gq_noin2, gq_smoking5_1,
(SELECT eg_question FROM exam_gumjin WHERE eg_eiauto = 990111)) FROM exam_genquestionnaire WHERE gq_eiauto = 990111", null, "exam"));

            var r = Hs("getQuestionnaire", new { eiAuto = 990111, addExam = true });
            var h = r["history"];
            // The unsent history n2.stroke reads back as False.
            Assert.Equal("True True True False False True 2", $"{h["n1"]["stroke"]["diagnosis"]} {h["n1"]["stroke"]["drugTherapy"]} {h["n1"]["hypertension"]["diagnosis"]} {h["n1"]["hypertension"]["drugTherapy"]} {h["n2"]["stroke"]} {h["n2"]["diabetes"]} {h["n3"]}");
            var s = r["smoking"];
            Assert.Equal("True False 10 20 3 False True 3", $"{s["n4"]} {s["n4_1"]["smoking"]} {s["n4_1"]["term"]["totalYears"]} {s["n4_1"]["term"]["cigarettes"]} {s["n4_1"]["term"]["quitYears"]} {s["n5"]} {s["n6"]} {s["n6_1"]}");
            // n5 was false, so n5_1 is null rather than an object.
            Assert.Equal(JTokenType.Null, s["n5_1"].Type);
            var d = r["drink"];
            // The zero bottle count and the unsent beer cup read back empty; the beer can count
            // comes back under n7_2.
            Assert.Equal("1 2 3 ||| 2", $"{d["n7"]["type"]} {d["n7"]["frequency"]} {d["n7_1"]["soju"]["cup"]} |{d["n7_1"]["soju"]["bottle"]}|{d["n7_1"]["beer"]["cup"]}| {d["n7_2"]["beer"]["can"]}");
            var a = r["activity"];
            Assert.Equal("3 1 30 2 0 45 5", $"{a["n8_1"]} {a["n8_2"]["hours"]} {a["n8_2"]["minutes"]} {a["n9_1"]} {a["n9_2"]["hours"]} {a["n9_2"]["minutes"]} {a["n10"]}");
            // Unsent addExam items read False.
            Assert.Equal("True False True False", $"{r["addExam"]["n11"]} {r["addExam"]["n12"]} {r["addExam"]["n13_2"]} {r["addExam"]["n15"]}");
            // Unsent depression and cognitive items read back empty.
            Assert.Equal("1||3 2||1", $"{r["depression"]["n1"]}|{r["depression"]["n2"]}|{r["depression"]["n9"]} {r["cognitive"]["n1"]}|{r["cognitive"]["n2"]}|{r["cognitive"]["n15"]}");

            // The second save overwrites the same row, and the count check below confirms it. With
            // n4 now false, n4_1 comes back empty. Asking with addExam false makes addExam null.
            q["history"]["n3"] = 3;
            q["smoking"]["n4"] = false;
            q["depression"]["n1"] = "0";
            Hs("saveQuestionnaire", q);
            r = Hs("getQuestionnaire", new { eiAuto = 990111, addExam = false });
            Assert.Equal("3 False  0", $"{r["history"]["n3"]} {r["smoking"]["n4"]} {r["smoking"]["n4_1"]} {r["depression"]["n1"]}");
            Assert.Equal(JTokenType.Null, r["addExam"].Type);
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM exam_genquestionnaire WHERE gq_eiauto = 990111", null, "exam"));

            var p = Patient(990111);
            // There is no order row, so received is False; the single A0 row leaves the add list
            // null.
            Assert.Equal("True 0/일반검진 문진표/0/null/False/True", $"{p["status"]["generalQn"]} {Kinds(p)}");
        }

        [Fact]
        public void Lifestyle_parts_are_saved_only_when_sent_and_read_back_for_the_keys_asked()
        {
            Reset(990121);
            Reception(990121, "HS생활", Today);
            Assert.True((bool)Hs("saveLifestyle", new
            {
                eiAuto = 990121,
                smoking = new { n1 = "1", n8 = "2" },
                nutrition = new { n1 = "3", n11 = "1" },
                exercise = new { n1_1 = "1", n1_2 = 0, n1_3m = 30, n4_1h = 2, n12 = "2" },
            }));
            // Only the parts that were sent are flagged: smoking, nutrition and exercise are 1,
            // alcohol and overweight are 0, and no alcohol or overweight rows exist.
            Assert.Equal("1,1,0,1,0,1|0", Scalar<string>(@"SELECT CONCAT(CONCAT_WS(',', es_lifestyleqn, es_lifestyle_smoking, es_lifestyle_alcohol, es_lifestyle_nutrition, es_lifestyle_overweight, es_lifestyle_exercise), '|',
(SELECT COUNT(*) FROM exam_alcohol WHERE al_eiauto = 990121) + (SELECT COUNT(*) FROM exam_overweight WHERE ow_eiauto = 990121)) FROM exam_status WHERE es_eiauto = 990121", null, "exam"));

            // Saving smoking alone replaces the smoking answers, so n8 is gone, while the exercise
            // and nutrition rows saved earlier remain.
            Hs("saveLifestyle", new { eiAuto = 990121, smoking = new { n1 = "2" } });
            // Drinking is null because it was never saved; nutrition and overweight are null
            // because they were not asked for.
            var r = Hs("getLifestyle", new { eiAuto = 990121, lifestyleKeys = new[] { "smoking", "drinking", "exercise" } });
            Assert.Equal("2||", $"{r["smoking"]["n1"]}|{r["smoking"]["n2"]}|{r["smoking"]["n8"]}");
            Assert.Equal("Null Null Null", $"{r["drinking"].Type} {r["nutrition"].Type} {r["overweight"].Type}");
            var e = r["exercise"];
            // The unset hour and minute fields read as null, while the explicit 0 for n1_2 stays
            // 0.
            Assert.Equal("1 0 Null 30 2 Null 2", $"{e["n1_1"]} {e["n1_2"]} {e["n1_3h"].Type} {e["n1_3m"]} {e["n4_1h"]} {e["n4_1m"].Type} {e["n12"]}");
            Assert.Equal("3", (string)Hs("getLifestyle", new { eiAuto = 990121, lifestyleKeys = new[] { "nutrition" } })["nutrition"]["n1"]);
            Assert.True((bool)Patient(990121)["status"]["lifestyle"]["nutrition"]);
        }

        [Fact]
        public void Saved_cancer_questionnaire_reads_back()
        {
            Reset(990131);
            Reception(990131, "HS암", Today, yuhyung: "D1");
            var none = new { has = "0" };
            Assert.True((bool)Hs("saveCancer", new
            {
                eiAuto = 990131,
                n1 = new { has = "1", symptom = "속쓰림" },
                n2 = new { has = "1", kg = 5 },
                n3 = new { stomach = new { has = "1", parents = "1", sister = "1" }, breast = none, colon = none, cervical = none, lung = none, etc = new { has = "1", children = "1", kind = "갑상선암" } },
                n4 = new { weJoyung = "1", ganChoumpa = "2" },
                n5 = new { has = "1", weyum = "1" },
                n6 = none, n7 = none,
                n8 = new { has = "1", jinpye = "1" },
                n9 = new { has = "1", age = 13 },
                n10 = new { state = "2", age = 50 },
                n11 = "1", n15 = "3",
            }));
            var r = Hs("getCancer", new { eiAuto = 990131 });
            Assert.Equal("1 속쓰림 1 5", $"{r["n1"]["has"]} {r["n1"]["symptom"]} {r["n2"]["has"]} {r["n2"]["kg"]}");
            var st = r["n3"]["stomach"];
            // In the stomach entry, only the sent relatives read "1" and the rest are empty; a
            // family entry sent as none reads has "0".
            Assert.Equal("1 |1||1| 0 1|1|갑상선암", $"{st["has"]} {st["self"]}|{st["parents"]}|{st["brother"]}|{st["sister"]}|{st["children"]} {r["n3"]["lung"]["has"]} {r["n3"]["etc"]["has"]}|{r["n3"]["etc"]["children"]}|{r["n3"]["etc"]["kind"]}");
            // The unsent yubang reads empty.
            Assert.Equal("1  2 1 1 0 1 1", $"{r["n4"]["weJoyung"]} {r["n4"]["yubang"]} {r["n4"]["ganChoumpa"]} {r["n5"]["has"]} {r["n5"]["weyum"]} {r["n6"]["has"]} {r["n8"]["has"]} {r["n8"]["jinpye"]}");
            Assert.Equal("1 13 2 50 1  3", $"{r["n9"]["has"]} {r["n9"]["age"]} {r["n10"]["state"]} {r["n10"]["age"]} {r["n11"]} {r["n12"]} {r["n15"]}");
            // D1 gives the cancer kind: it is not received because no order exists, and it is
            // written once the cancer answers are saved.
            Assert.Equal("3/암검진 문진표/0/null/False/True", Kinds(Patient(990131)));
        }

        [Fact]
        public void GetKinds_picks_kinds_phases_received_and_written_from_the_exam_types_orders_and_status()
        {
            // The flags set the four Boolean target properties of the exam-type row.
            ExamGumJinModel G(string y, bool noin = false, bool dep = false, bool cog = false, bool ls = false) =>
                new ExamGumJinModel { Yuhyung = y, 노인신체기능대상 = noin, 우울증대상 = dep, 인지기능대상 = cog, 생활습관평가대상 = ls };
            ExamGumjinOrderList O(params string[] y) => new ExamGumjinOrderList(y.Select(x => new ExamGumjinOrderModel { Yuhyung = x }));
            // Prints Kind/Type/AddList joined by +/Code/IsReceived/Written for each kind.
            string K(System.Collections.Generic.List<QuestionnaireKind> kinds) => string.Join(" ", kinds.Select(k =>
                $"{k.Kind}/{k.Type}/{(k.AddList == null ? "null" : string.Join("+", k.AddList))}/{k.Code}/{k.IsReceived}/{k.Written}"));

            var all = new ExamGumjinList(new[] { G("A5"), G("ZZ", dep: true), G("P1"), G("C0"), G("Q1"), G("F2"), G("D3") });
            var status = new ExamStatusModel { GeneralQn = false, OralQn = true, CancerQn = true, LifestyleQn = true };
            // Read in input order, ZZ does not appear as a kind and adds depression to the first
            // kind's list. A5 and P1 are ordered and unwritten, and C0 and Q1 are unordered but
            // written. F2 is received through the F1 order and carries its code. D3 is received
            // through D1 and written.
            Assert.Equal("Standard/Personal/depression//True/False Standard/Personal/null//True/False Oral/Personal/null//False/True Oral/Student/null//False/True Oral/Student/null/F2/True/True Cancer/Personal/null//True/True",
                K(all.GetKinds(status, O("A5", "P1", "F1", "D1"))));

            var general = new ExamGumjinList(new[] { G("ZZ", ls: true), G("A0") });
            // A null status leaves every kind unwritten. ZZ's lifestyle flag adds a Lifestyle
            // kind, and the C0 order matches nothing here.
            Assert.Equal("Standard/Personal/null//False/False Lifestyle/Personal/null//False/False", K(general.GetKinds(null, O("C0"))));
            // All three flags on ZZ give the add list elderly+depression+cognitive.
            Assert.Equal("Standard/Personal/elderly+depression+cognitive//True/True", K(new ExamGumjinList(new[] { G("A0"), G("ZZ", true, true, true) }).GetKinds(new ExamStatusModel { GeneralQn = true }, O("A0"))));
        }

        [Fact]
        public void Questionnaire_readers_turn_stored_codes_into_yes_no_zero_and_empty_answers()
        {
            var gen = new ExamGenQuestionnaireModel
            {
                Dis1_1 = "1", Med1_1 = "0", Dis2_4 = "1", Dis3 = "3", Smoking4 = "2", Smoking4_1 = "1", SmokingTotal4_1 = "10", Smokingg4_1 = "20", Smokingy4_1 = "5",
                Smoking5 = "1", Smoking6 = "2", Smoking6_1 = "4", AlcoholJugi = "2", Sojuj7_1 = "0", Sojub7_1 = "2", Beerj7_1 = "", Noin1 = "1", Noin2 = "2",
            };
            // Codes map as follows: Dis "1" is True, Med "0" is False, Dis2_4 "1" is diabetes, and
            // Dis3 "3" is Unknown.
            var r = new GqDeserializer(gen, true).GetResult();
            Assert.Equal("True False True Unknown", $"{r.History.N1.Stroke.Diagnosis} {r.History.N1.Stroke.DrugTherapy} {r.History.N2.Diabetes} {r.History.N3}");
            // Smoking4_1 "1" means still smoking, so QuitYears is 0 despite the stored 5. Smoking5
            // "1" is False and Smoking6 "2" is True. Smoking6_1 "4" becomes Month10To29.
            Assert.Equal("True True 10 20 0 False True Month10To29", $"{r.Smoking.N4} {r.Smoking.N4_1.Smoking} {r.Smoking.N4_1.Term.TotalYears} {r.Smoking.N4_1.Term.Cigarettes} {r.Smoking.N4_1.Term.QuitYears} {r.Smoking.N5} {r.Smoking.N6} {r.Smoking.N6_1}");
            Assert.Null(r.Smoking.N5_1);
            // The soju cup "0" and the beer cup "" both become null, while the bottle code "2"
            // stays 2.
            Assert.Equal("2 null null 2 null null", string.Join(" ", new int?[] { (int)r.Drink.N7.Type, r.Drink.N7.Frequency, r.Drink.N7_1.Soju.Cup, r.Drink.N7_1.Soju.Bottle, r.Drink.N7_1.Beer.Cup, r.Drink.N7_1.Wine.Cup }.Select(x => x?.ToString() ?? "null")));
            // Noin1 "1" reads True and Noin2 "2" reads False.
            Assert.Equal("True False", $"{r.AddExam.N11} {r.AddExam.N12}");

            // With Smoking4_1 "2", QuitYears now shows the stored 5. AlcoholJugi "0" drops the
            // amounts in N7_1. Reading with addExam false drops AddExam.
            gen.Smoking4_1 = "2";
            gen.AlcoholJugi = "0";
            r = new GqDeserializer(gen, false).GetResult();
            Assert.Equal("False 5", $"{r.Smoking.N4_1.Smoking} {r.Smoking.N4_1.Term.QuitYears}");
            Assert.Null(r.Drink.N7_1);
            Assert.Null(r.AddExam);
            Assert.Null(new GqDeserializer(null, true).GetResult().History);

            // The 7 given here is stamped as Eiauto on every serialized row, and null converts to
            // null both ways.
            var ls = new LsSerializer(7);
            Assert.Null(ls.Serialize((LsSmoking)null));
            Assert.Null(ls.Deserialize((ExamAlcoholModel)null));
            var ex = ls.Serialize(new LsExercise { N1_1 = "1", N1_2 = 0, N1_3h = null, N1_3m = 30 });
            // The null hour serializes empty, while the zero day count is kept as 0.
            Assert.Equal("7 1|0||30", $"{ex.Eiauto} {ex.Item1_1}|{ex.Item1_2Day}|{ex.Item1_3Time}|{ex.Item1_3Min}");
            var back = ls.Deserialize(ex);
            // The round trip keeps 0 and 30, and the hour stays null.
            Assert.Equal("0 null 30", $"{back.N1_2} {back.N1_3h?.ToString() ?? "null"} {back.N1_3m}");
        }
    }
}
