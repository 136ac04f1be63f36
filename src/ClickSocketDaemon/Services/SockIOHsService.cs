/*
 * Serves questionnaire requests arriving over a Socket.IO connection: Connect subscribes handlers
 * for saving and loading the general questionnaire, lifestyle sections and cancer questionnaire,
 * plus listing received patients. Each handler runs its work through the base Callback, which logs
 * start and end and rethrows failures, and answers the client through the supplied callback only
 * after the work finishes. Saving converts client DTOs into exam models with serializers and hands
 * them to a SaveManager; loading reads stored models and deserializes them back into result DTOs.
 */
using ClickSocketDaemon.Lib;
using ClickSocketDaemon.Lib.Serializers;
using ClickSocketDaemon.Models;
using ClickSocketDaemon.Repositories;
using cspModCommon;
using SocketIOLib;
using SocketIOLib.QuestionnaireApp;
using SocketIOLib.QuestionnaireApp.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static chsMain.ExamCancerQuestionnaireRepository;
using static chsMain.ExamSmokingRepository;

namespace ClickSocketDaemon.Services
{
    public class SockIOHsService : SockIOServiceBase, ISockIOHsService
    {
        private readonly IJupsuInjukRepository jupsuInjukRepository;
        private readonly IExamGumjinRepository egRepository;
        private readonly IExamGenQuestionnaireRepository genRepository;

        /// <summary>
        /// Only these three repositories are injected; the other exam repositories below are
        /// reached statically or created in place.
        /// </summary>
        public SockIOHsService(IJupsuInjukRepository jupsuInjukRepository, IExamGumjinRepository egRepository, IExamGenQuestionnaireRepository genRepository)
        {
            this.jupsuInjukRepository = jupsuInjukRepository;
            this.egRepository = egRepository;
            this.genRepository = genRepository;
        }

        /// <summary>
        /// base.Connect must run first, since it closes the old socket and creates the new _sock
        /// the handlers are attached to.
        /// </summary>
        public override async Task Connect(string room)
        {
            await base.Connect(room);
            _sock.OnSaveQuestionnaire += _sock_OnSaveQuestionnaire;
            _sock.OnGetReceiptionPatients += _sock_OnGetReceiptionPatients;
            _sock.OnGetQuestionnaire += _sock_OnGetQuestionnaire;
            _sock.OnSaveLifestyle += _sock_OnSaveLifestyle;
            _sock.OnGetLifestyle += _sock_OnGetLifestyle;
            _sock.OnSaveCancer += _sock_OnSaveCancer;
            _sock.OnGetCancer += _sock_OnGetCancer;

            // The socket connects only after every handler is attached, so requests arriving right
            // after connecting already have handlers.
            await _sock.Connect(new IOLSetting
            {
                Url = @"https://sock.questionnaire-relay.example/hs",
            });
        }

        /// <summary>
        /// 클라이언트에서 보낸 문진표 데이터를 DB에 저장합니다.
        /// </summary>
        /// <param name="dto">문진표 데이터를 포함한 DTO</param>
        /// <param name="callback">처리 결과를 반환하는 콜백 함수</param>
        private void _sock_OnSaveQuestionnaire(SaveQuestionnaireDto dto, Action<SaveQuestionnaireResult> callback)
        {

            // If any step throws, the wrapper rethrows and the success callback below is not
            // called.
            this.Callback("문진표 저장", () =>
            {
                var (Gq, Dp, Cog) = ConvertSerializes(dto);

                var saver = new chsMain.Shareds.SaveManager();


                // The general questionnaire is always saved under EiAuto; the depression and
                // cognitive models are saved only when their serializers produced one.
                saver.SaveGenQuestionnaire(dto.EiAuto, Gq);

                if (Dp != null)
                {
                    saver.SaveAdditionalDepression(Dp);
                }

                if (Cog != null)
                {                 
                    saver.SaveAdditionalCoglmp(Cog);
                }

                callback(new SaveQuestionnaireResult { Result = "success" });
            });
            return;
        }

        /// <summary>
        /// 클라이언트에서 보낸 데이터를 적절한 시리얼라이즈 메소드를 호출하여 문진표 모델 타입으로 변환합니다.
        /// </summary>
        private (chsMain.Models.ExamGenQuestionnaireModel, chsMain.Models.ExamDepressionModel, chsMain.Models.ExamCoglmpModel) ConvertSerializes(SaveQuestionnaireDto dto)
        {
            // gqs gathers every section into one model keyed by EiAuto, so GetGqModel is read only
            // after all section calls, including the optional add-exam one.
            var gqs = new GqSerializer(dto.EiAuto);
            var history = dto.History;
            var smoking = dto.Smoking;
            var drink = dto.Drink;
            var activity = dto.Activity;

            // History supplies N1 to N3 one by one, while the smoking, drink and activity objects
            // are each passed whole to three section methods.
            gqs.SerializeN1(history.N1);
            gqs.SerializeN2(history.N2);
            gqs.SerializeN3(history.N3);

            gqs.SerializeN4(smoking);
            gqs.SerializeN5(smoking);
            gqs.SerializeN6(smoking);

            gqs.SerializeN7(drink);
            gqs.SerializeN7_1(drink);
            gqs.SerializeN7_2(drink);

            gqs.SerializeN8(activity);
            gqs.SerializeN9(activity);
            gqs.SerializeN10(activity);

            // The add-exam section is serialized only when IsAddExam is set; otherwise dto.AddExam
            // is ignored.
            if (dto.IsAddExam)
            {
                gqs.SerializeAddExam(dto.AddExam);
            }

            var gq = gqs.GetGqModel();

            var dps = new DepressionSerializer();
            var dp = dps.Serialize(dto.EiAuto, dto.Depression);

            var cgs = new CognitiveSerializer();
            var cog = cgs.Serialize(dto.EiAuto, dto.Cognitive);

            return (gq, dp, cog);
        }

        /// <summary>
        /// Builds one ReceiptionPatient per record from jupsuInjukRepository.FindAll, querying exam
        /// items, orders and general exam data for each.
        /// </summary>
        private void _sock_OnGetReceiptionPatients(SocketIOLib.QuestionnaireApp.Models.GetReceiptionPatientsDto dto, Action<List<ReceiptionPatient>> callback)
        {
            Callback("인적사항 불러오기", () =>
            {
                var list = jupsuInjukRepository.FindAll().Select(res =>
                {                    
                    // Exam items are found by Injuk.Auto and orders by Jupsu.Auto; GetKinds
                    // combines both with the record's Status into the kinds list.
                    var egmz = new ExamGumjinList(egRepository.Find(res.Injuk.Auto));
                    var egmzOrder = new ExamGumjinOrderList(new ExamGumjinOrderRepository().FindByEjAuto(res.Jupsu.Auto));
                    var kinds = egmz.GetKinds(res.Status, egmzOrder);

                    var examGeneral = chsMain.ExamGeneralRepository.FindByEiAuto(res.Injuk.Auto);

                    // A Diagnose flag is true only for "2", and a null examGeneral makes all three
                    // false. A Lifestyle flag is true when its status string sorts at or after
                    // "1", so "0" gives false and "1" or "2" give true; a null Status makes the
                    // lifted comparison false and GeneralQn falls back to false.
                    return new ReceiptionPatient
                    {
                        Name = res.Injuk.Name,
                        TargetName = res.Injuk.Jindan_target,
                        Birthday = modCommon.getDate(res.Injuk.Birth).ToString("yyyy.MM.dd"),
                        EiAuto = res.Injuk.Auto,
                        EjAuto = res.Jupsu.Auto,
                        Kinds = kinds.ToList(),
                        Sex = res.Injuk.Sex,
                        Diagnose = new QuestionnaireDiagnose
                        {
                            Smoking = examGeneral?.J_Smoking == "2",
                            Drinking = examGeneral?.J_Alcohol == "2",
                            Exercise = examGeneral?.J_Exercise == "2"
                        },
                        Status = new QuestionnaireStatus
                        {
                            GeneralQn = res.Status?.GeneralQn ?? false,
                            Lifestyle = new QuestionnaireLifestyle
                            {
                                Drinking = res.Status?.LifestyleAlcohol.CompareTo("1") >= 0,
                                Exercise = res.Status?.LifestyleExercise.CompareTo("1") >= 0,
                                Nutrition = res.Status?.LifestyleNutrition.CompareTo("1") >= 0,
                                Overweight = res.Status?.LifestyleOverweight.CompareTo("1") >= 0,
                                Smoking = res.Status?.LifestyleSmoking.CompareTo("1") >= 0,

                            }
                        }
                    };
                });
                // The Select is lazy, so spreading it into a list here is where the per-patient
                // queries run, inside the wrapper's logging and error handling.
                callback(list != null ? [.. list] : null);
            });
        }

        private void _sock_OnGetQuestionnaire(GetQuestionnaireDto dto, Action<GetQuestionnaireResult> callback)
        {
            this.Callback("문진표 불러오기", () =>
            {
                // The stored general questionnaire comes from the injected repository and is read
                // together with dto.AddExam, while depression and cognitive records come from
                // static repositories.
                var gqfo = new GqDeserializer(this.genRepository.FindByEiAuto(dto.EiAuto), dto.AddExam);
                var dpo = chsMain.ExamDepressionRepository.FindByEiAuto(dto.EiAuto);
                var cgo = chsMain.ExamCoglmpRepository.FindByEiAuto(dto.EiAuto);

                var dps = new DepressionSerializer();
                var cgs = new CognitiveSerializer();

                var result = gqfo.GetResult();
                var dp = dps.Deserialize(dpo);
                var cg = cgs.Deserialize(cgo);

                // The general result is the reply, with the separately deserialized depression and
                // cognitive parts attached before the callback.
                result.Depression = dp;
                result.Cognitive = cg;
                callback(result);
            });

        }

        private void _sock_OnSaveLifestyle(SaveLifestyleDto dto, Action<bool> callback)
        {
            this.Callback("생활습관 저장", () =>
            {
                // Built with EiAuto so each section model carries the patient key; reading uses
                // the parameterless constructor.
                var lss = new LsSerializer(dto.EiAuto);
                var smoking = lss.Serialize(dto.Smoking);
                var drinking = lss.Serialize(dto.Drinking);
                var nutrition = lss.Serialize(dto.Nutrition);
                var overweight = lss.Serialize(dto.Overweight);
                var exercise = lss.Serialize(dto.Exercise);
                var saver = new chsMain.Shareds.SaveManager();

                // Serialize can return null for a section, and a null section gets no save call.
                if (smoking != null)
                {
                    saver.SaveLifeStyleSmoking(smoking);
                }

                if (drinking != null)
                {
                    saver.SaveLifeStyleAlcohol(drinking);
                }

                if (nutrition != null)
                {
                    saver.SaveLifeStyleNutrition(nutrition);
                }

                if (overweight != null)
                {
                    saver.SaveLifeStyleOverWeight(overweight);
                }

                if (exercise != null)
                {
                    saver.SaveLifeStyleExercise(exercise);
                }

                // true is sent only after every save call returned; an exception skips it.
                callback(true);
            });
        }

        private void _sock_OnGetLifestyle(SocketIOLib.QuestionnaireApp.Models.GetLifestyleDto dto, Action<GetLifestyleResult> callback)
        {
            this.Callback("생활습관 불러오기", () =>
            {
                // A section is read only when its lowercase key is in LifestyleKeys; other
                // sections reach Deserialize as null.
                var smoking = dto.LifestyleKeys.Contains("smoking") ? chsMain.ExamSmokingRepository.FindByEiAuto(dto.EiAuto) : null;
                var drinking = dto.LifestyleKeys.Contains("drinking") ? chsMain.ExamAlcoholRepository.FindByEiAuto(dto.EiAuto) : null;
                var nutrition = dto.LifestyleKeys.Contains("nutrition") ? chsMain.ExamNutritionRepository.FindByEiAuto(dto.EiAuto) : null;
                var overweight = dto.LifestyleKeys.Contains("overweight") ? chsMain.ExamOverWeightRepository.FindByEiAuto(dto.EiAuto) : null;
                var exercise = dto.LifestyleKeys.Contains("exercise") ? chsMain.ExamExerciseRepository.FindByEiAuto(dto.EiAuto) : null;
                var lss = new LsSerializer();

                var s = lss.Deserialize(smoking);
                var d = lss.Deserialize(drinking);
                var n = lss.Deserialize(nutrition);
                var o = lss.Deserialize(overweight);
                var e = lss.Deserialize(exercise);

                callback(new GetLifestyleResult { Smoking = s, Drinking = d, Nutrition = n, Overweight = o, Exercise = e });
            });
        }

        private void _sock_OnSaveCancer(SaveCancerDto dto, Action<bool> callback)
        {
            this.Callback("암 문진표 저장", () =>
            {
                // The whole dto becomes one model, which is written to the console and saved under
                // dto.EiAuto.
                var cs = new CancerSerializer();
                var sm = new chsMain.Shareds.SaveManager();
                var m = cs.Serialize(dto);
                Console.Write(m.ToString());
                sm.SaveCancerQuestionnaire(dto.EiAuto, m);

                callback(true);
            });
        }

        private void _sock_OnGetCancer(GetCancerDto dto, Action<GetCancerResult> callback)
        {
            this.Callback("암 문진표 불러오기", () =>
            {
                // The stored cancer questionnaire for EiAuto goes straight to the serializer, and
                // its result is the reply.
                var m = chsMain.ExamCancerQuestionnaireRepository.FindByEiAuto(dto.EiAuto);
                var c = new CancerSerializer();
                var r = c.Deserialize(m);

                callback(r);
            });
        }
    }
}
