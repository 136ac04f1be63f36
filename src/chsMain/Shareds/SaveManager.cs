/*
 * Persists exam questionnaire sections, then flags them in exam_status. SaveGenQuestionnaire looks
 * up an existing row for the eiAuto to choose between insert and update, and it also marks the
 * questionnaire done through ExamGumjinRepository. The other savers hand their model to
 * ExamDb.Upsert. All of them except the depression and cognition savers then call SaveStatus with
 * the flags for their section.
 */
using chsMain.Models;
using ClickSocketDaemon.Repositories;

namespace chsMain.Shareds
{
    /// <summary>
    /// 문진표를 검진 DB에 저장하고, 작성한 문진표를 exam_status 에 기록한다.
    /// </summary>
    public class SaveManager
    {
        public void SaveGenQuestionnaire(int eiAuto, ExamGenQuestionnaireModel gq)
        {
            var repository = new ExamGenQuestionnaireRepository();
            // The eiAuto argument overrides whatever Eiauto the model held, so the stored row and
            // the status flag refer to the same exam.
            gq.Eiauto = eiAuto;
            gq.Auto = repository.FindAutoByEiAuto(eiAuto);
            // An Auto of 0 is treated as no row yet, so Save inserts. Any other value stays on gq,
            // so Update targets that existing row instead of adding a second one.
            if (gq.Auto == 0)
            {
                repository.Save(gq);
            }
            else
            {
                repository.Update(gq);
            }

            // Runs only after the questionnaire row is written; if Save or Update throws, neither
            // the gumjin flag nor exam_status changes.
            new ExamGumjinRepository().UpdateQuestionnaireSuccess(eiAuto);
            SaveStatus(eiAuto, "es_generalqn = 1");
        }

        public void SaveAdditionalDepression(ExamDepressionModel dp)
        {
            // No exam_status flag is set for this section, unlike the lifestyle and cancer savers.
            ExamDb.Upsert(dp);
        }

        public void SaveAdditionalCoglmp(ExamCoglmpModel cog)
        {
            ExamDb.Upsert(cog);
        }

        public void SaveLifeStyleSmoking(ExamSmokingModel smoking)
        {
            ExamDb.Upsert(smoking);
            // The exam key comes from the model itself, so smoking.Eiauto must be set before this
            // call. Every lifestyle saver also sets es_lifestyleqn, so saving any one section
            // marks the lifestyle questionnaire as written.
            SaveStatus(smoking.Eiauto, "es_lifestyleqn = 1, es_lifestyle_smoking = '1'");
        }

        public void SaveLifeStyleAlcohol(ExamAlcoholModel alcohol)
        {
            ExamDb.Upsert(alcohol);
            SaveStatus(alcohol.Eiauto, "es_lifestyleqn = 1, es_lifestyle_alcohol = '1'");
        }

        public void SaveLifeStyleNutrition(ExamNutritionModel nutrition)
        {
            ExamDb.Upsert(nutrition);
            SaveStatus(nutrition.Eiauto, "es_lifestyleqn = 1, es_lifestyle_nutrition = '1'");
        }

        public void SaveLifeStyleOverWeight(ExamOverWeightModel overWeight)
        {
            ExamDb.Upsert(overWeight);
            SaveStatus(overWeight.Eiauto, "es_lifestyleqn = 1, es_lifestyle_overweight = '1'");
        }

        public void SaveLifeStyleExercise(ExamExerciseModel exercise)
        {
            ExamDb.Upsert(exercise);
            SaveStatus(exercise.Eiauto, "es_lifestyleqn = 1, es_lifestyle_exercise = '1'");
        }

        public void SaveCancerQuestionnaire(int eiAuto, elratiaMain.Models.ExamCancerQuestionnaireModel m)
        {
            // Eiauto is copied onto the model before the upsert, so the stored row carries the
            // same exam key used for the status flag.
            m.Eiauto = eiAuto;
            ExamDb.Upsert(m);
            SaveStatus(eiAuto, "es_cancerqn = 1");
        }

        /// <summary>수검자의 exam_status 행이 없으면 만들고 작성 상태를 기록한다.</summary>
        private static void SaveStatus(int eiAuto, string written)
        {
            // written is spliced into both the SET and the UPDATE clause, so the same flags are
            // set whether the row is new or existing. For example, SaveStatus(7, "es_cancerqn =
            // 1") gives INSERT INTO exam_status SET es_eiauto = @eiAuto, es_cancerqn = 1 ON
            // DUPLICATE KEY UPDATE es_cancerqn = 1. The update branch needs a unique key covering
            // es_eiauto, and flags already on the row are left as they are.
            ExamDb.Run($@"
INSERT INTO exam_status SET es_eiauto = @eiAuto, {written}
ON DUPLICATE KEY UPDATE {written}", new { eiAuto });
        }
    }
}
