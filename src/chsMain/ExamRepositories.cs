/*
 * Loads and saves questionnaire rows by examinee number, building the SQL text from attributes
 * read by reflection. ExamDb keeps one private instance bound to the "exam" database, and its
 * static helpers do all the work. Each per-questionnaire repository is a one-line wrapper that
 * fixes the model type for FindByEiAuto.
 */
using chsMain.Models;
using ClickSocketDaemon.Repositories;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;

namespace chsMain
{
    /// <summary>
    /// 검진(exam) DB 공통 조회/저장.
    /// 테이블은 모델의 [Table], 컬럼은 [Column] 으로 정하며 한 수검자(eiauto)당 한 행이다.
    /// </summary>
    internal class ExamDb : RepositoryBase<object>
    {
        /// <summary>
        /// Created once when the type is first used; every static helper goes through this one
        /// instance.
        /// </summary>
        private static readonly ExamDb Db = new ExamDb();

        private ExamDb() : base("exam")
        {
        }

        public static T FindByEiAuto<T>(int eiAuto)
        {
            // The model type needs a public property named exactly Eiauto that carries [Column],
            // plus a [Table] on the class or a base class. Renaming that property breaks this
            // lookup.
            string sql = $@"SELECT * FROM {TableOf(typeof(T))} WHERE {ColumnOf(typeof(T).GetProperty("Eiauto"))} = @eiAuto";
            return Db.QueryFirst<T>(sql, new { eiAuto });
        }

        /// <summary>eiauto 로 행이 있으면 수정, 없으면 추가한다 (eiauto 컬럼은 UNIQUE).</summary>
        public static void Upsert(object model)
        {
            // Uses the runtime type, so a subclass's own [Column] properties are written too. Each
            // parameter takes the C# property name, for example @Item1 for ow_item1, and gets its
            // value from that property of the model.
            var columns = model.GetType().GetProperties()
                .Where(p => ColumnOf(p) != null)
                .Select(p => new { Column = ColumnOf(p), Param = "@" + p.Name })
                .ToList();

            // Every mapped column is in the update list, so an existing row has all of them
            // replaced by the model's values, not only the changed ones.
            string sql = $@"
INSERT INTO {TableOf(model.GetType())}
({string.Join(", ", columns.Select(c => c.Column))})
VALUES ({string.Join(", ", columns.Select(c => c.Param))})
ON DUPLICATE KEY UPDATE {string.Join(", ", columns.Select(c => $"{c.Column} = VALUES({c.Column})"))}";

            Run(sql, model);
        }

        public static void Run(string sql, object param) => Db.Execute(sql, param);

        /// <summary>
        /// Passing inherit true lets a subclass use its base class's [Table]. A type with no
        /// [Table] anywhere fails at .Name.
        /// </summary>
        private static string TableOf(System.Type type) => type.GetCustomAttribute<TableAttribute>(true).Name;

        private static string ColumnOf(PropertyInfo property) => property.GetCustomAttribute<ColumnAttribute>(true)?.Name;
    }

    public static class ExamGeneralRepository
    {
        public static ExamGeneralModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<ExamGeneralModel>(eiAuto);
    }

    public static class ExamDepressionRepository
    {
        public static elratiaMain.Models.ExamDepressionModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<elratiaMain.Models.ExamDepressionModel>(eiAuto);
    }

    public static class ExamCoglmpRepository
    {
        public static elratiaMain.Models.ExamCoglmpModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<elratiaMain.Models.ExamCoglmpModel>(eiAuto);
    }

    public static class ExamSmokingRepository
    {
        public static ExamSmokingModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<ExamSmokingModel>(eiAuto);
    }

    public static class ExamAlcoholRepository
    {
        public static ExamAlcoholModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<ExamAlcoholModel>(eiAuto);
    }

    public static class ExamNutritionRepository
    {
        public static ExamNutritionModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<ExamNutritionModel>(eiAuto);
    }

    public static class ExamOverWeightRepository
    {
        public static ExamOverWeightModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<ExamOverWeightModel>(eiAuto);
    }

    public static class ExamExerciseRepository
    {
        public static ExamExerciseModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<ExamExerciseModel>(eiAuto);
    }

    public static class ExamCancerQuestionnaireRepository
    {
        public static elratiaMain.Models.ExamCancerQuestionnaireModel FindByEiAuto(int eiAuto) => ExamDb.FindByEiAuto<elratiaMain.Models.ExamCancerQuestionnaireModel>(eiAuto);
    }
}
