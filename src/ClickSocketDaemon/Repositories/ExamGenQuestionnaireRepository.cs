using chsMain.Models;

namespace ClickSocketDaemon.Repositories
{
    /// <summary>
    /// Rows are looked up by gq_eiauto but updated by gq_auto.
    /// </summary>
    public class ExamGenQuestionnaireRepository : RepositoryBase<ExamGenQuestionnaireModel>, IExamGenQuestionnaireRepository
    {
        public ExamGenQuestionnaireRepository() : base("exam", "exam_genquestionnaire")
        {
           
        }

        public int FindAutoByEiAuto(int eiAuto)
        {
            string sql = $@"SELECT gq_auto FROM {Table} WHERE gq_eiauto = @eiAuto";
            // Only gq_auto is selected, and a null result maps to 0, so 0 means no questionnaire
            // row for this ei auto.
            return QueryFirst(sql, new { eiAuto })?.Auto ?? 0;
        }

        public ExamGenQuestionnaireModel FindByEiAuto(int eiAuto)
        {
            string sql = $@"SELECT * FROM {Table} WHERE gq_eiauto = @eiAuto";
            return QueryFirst(sql, new { eiAuto });
        }

        public bool Save(ExamGenQuestionnaireModel gq)
        {
            // REPLACE INTO deletes any row with the same key before inserting. Columns not listed
            // here, such as gq_upuser and gq_update, therefore take their defaults in the new row.
            // The column list and the VALUES list must stay aligned in order and count, because
            // Dapper binds each @name to the model property of that name. gq_indate is stamped
            // from the server clock as yyyyMMddHHmmss, not taken from the model.
            string sql = $@"
REPLACE INTO {Table} 
(
gq_eiauto, gq_dis1_1, gq_dis1_2, gq_dis1_3, 
gq_dis1_4, gq_dis1_5, gq_dis1_6, gq_dis1_7, gq_med1_1, 
gq_med1_2, gq_med1_3, gq_med1_4, gq_med1_5, gq_med1_6, 
gq_med1_7, gq_dis2_1, gq_dis2_2, gq_dis2_3, gq_dis2_4, 
gq_dis2_5, gq_dis3, gq_smoking4, gq_smoking4_1, gq_smoking_total4_1, 
gq_smoking_g4_1, gq_smoking_y4_1,  gq_smoking5, gq_smoking5_1,
gq_smoking_total5_1, gq_smoking_g5_1, gq_smoking_y5_1, gq_smoking6, gq_smoking6_1, 
gq_alcohol_jugi, gq_alcohol7, gq_beerj7_1, gq_beerb7_1, 
gq_beerc7_1, gq_beercc7_1, gq_sojuj7_1, gq_sojub7_1, 
gq_sojuc7_1, gq_sojucc7_1, gq_whiskeyj7_1, gq_whiskeyb7_1, 
gq_whiskeyc7_1, gq_whiskeycc7_1, gq_makgeollij7_1, gq_makgeollib7_1, 
gq_makgeollic7_1, gq_makgeollicc7_1, gq_winej7_1, gq_wineb7_1, 
gq_winec7_1, gq_winecc7_1, gq_beerj7_2, gq_beerb7_2, 
gq_beerc7_2, gq_beercc7_2, gq_sojuj7_2, gq_sojub7_2, 
gq_sojuc7_2, gq_sojucc7_2, gq_whiskeyj7_2, gq_whiskeyb7_2, 
gq_whiskeyc7_2, gq_whiskeycc7_2, gq_makgeollij7_2, gq_makgeollib7_2, 
gq_makgeollic7_2, gq_makgeollicc7_2, gq_winej7_2, gq_wineb7_2, 
gq_winec7_2, gq_winecc7_2, gq_exday8_1, gq_extime8_2, 
gq_exmin8_2, gq_exday9_1, gq_extime9_2, gq_exmin9_2, 
gq_exday10, gq_noin1, gq_noin2, gq_noin3_1, 
gq_noin3_2, gq_noin3_3, gq_noin3_4, gq_noin3_5, 
gq_noin3_6, gq_noin4, gq_noin5, gq_inuser, 
gq_indate 
) 
VALUES  
(
@Eiauto, @Dis1_1, @Dis1_2, @Dis1_3, 
@Dis1_4, @Dis1_5, @Dis1_6, @Dis1_7, @Med1_1, 
@Med1_2, @Med1_3, @Med1_4, @Med1_5, @Med1_6, 
@Med1_7, @Dis2_1, @Dis2_2, @Dis2_3, @Dis2_4, 
@Dis2_5, @Dis3, @Smoking4, @Smoking4_1, @SmokingTotal4_1, 
@Smokingg4_1, @Smokingy4_1, @Smoking5, @Smoking5_1,
@SmokingTotal5_1, @Smokingg5_1, @Smokingy5_1, @Smoking6, @Smoking6_1, 
@AlcoholJugi, @Alcohol7, @Beerj7_1, @Beerb7_1, 
@Beerc7_1, @Beercc7_1, @Sojuj7_1, @Sojub7_1, 
@Sojuc7_1, @Sojucc7_1, @Whiskeyj7_1, @Whiskeyb7_1, 
@Whiskeyc7_1, @Whiskeycc7_1, @Makgeollij7_1, @Makgeollib7_1, 
@Makgeollic7_1, @Makgeollicc7_1, @Winej7_1, @Wineb7_1, 
@Winec7_1, @Winecc7_1, @Beerj7_2, @Beerb7_2, 
@Beerc7_2, @Beercc7_2, @Sojuj7_2, @Sojub7_2, 
@Sojuc7_2, @Sojucc7_2, @Whiskeyj7_2, @Whiskeyb7_2,
@Whiskeyc7_2, @Whiskeycc7_2, @Makgeollij7_2, @Makgeollib7_2, 
@Makgeollic7_2, @Makgeollicc7_2, @Winej7_2, @Wineb7_2, 
@Winec7_2, @Winecc7_2, @Exday8_1, @Extime8_2, 
@Exmin8_2, @Exday9_1, @Extime9_2, @Exmin9_2, 
@Exday10, @Noin1, @Noin2, @Noin3_1, 
@Noin3_2, @Noin3_3, @Noin3_4, @Noin3_5, 
@Noin3_6, @Noin4, @Noin5, @Inuser, 
DATE_FORMAT(now(),'%Y%m%d%H%i%s')
)";

            Execute(sql, gq);
            // Always true; a failing Execute throws rather than returning false here.
            return true;
        }


        /// <summary>
        /// Matches on gq_auto, so gq.Auto must already be set, for example from FindAutoByEiAuto.
        /// gq_eiauto, gq_inuser and gq_indate are left unchanged, and gq_update takes the server's
        /// time as yyyyMMddHHmmss.
        /// </summary>
        public long Update(ExamGenQuestionnaireModel gq)
        {
            string sql = $@"
UPDATE {Table} SET
gq_dis1_1 = @Dis1_1,
gq_dis1_2 = @Dis1_2,
gq_dis1_3 = @Dis1_3,
gq_dis1_4 = @Dis1_4,
gq_dis1_5 = @Dis1_5,
gq_dis1_6 = @Dis1_6,
gq_dis1_7 = @Dis1_7,
gq_med1_1 = @Med1_1,
gq_med1_2 = @Med1_2,
gq_med1_3 = @Med1_3,
gq_med1_4 = @Med1_4,
gq_med1_5 = @Med1_5,
gq_med1_6 = @Med1_6,
gq_med1_7 = @Med1_7,
gq_dis2_1 = @Dis2_1,
gq_dis2_2 = @Dis2_2,
gq_dis2_3 = @Dis2_3,
gq_dis2_4 = @Dis2_4,
gq_dis2_5 = @Dis2_5,
gq_dis3 = @Dis3,
gq_smoking4 = @Smoking4,
gq_smoking4_1 = @Smoking4_1,
gq_smoking_total4_1 = @SmokingTotal4_1,
gq_smoking_g4_1 = @Smokingg4_1,
gq_smoking_y4_1 = @Smokingy4_1,
gq_smoking5 = @Smoking5,
gq_smoking5_1 = @Smoking5_1,
gq_smoking_total5_1 = @SmokingTotal5_1,
gq_smoking_g5_1 = @Smokingg5_1,
gq_smoking_y5_1 = @Smokingy5_1,
gq_smoking6 = @Smoking6,
gq_smoking6_1 = @Smoking6_1,
gq_alcohol_jugi = @AlcoholJugi,
gq_alcohol7 = @Alcohol7,
gq_beerj7_1 = @Beerj7_1,
gq_beerb7_1 = @Beerb7_1,
gq_beerc7_1 = @Beerc7_1,
gq_beercc7_1 = @Beercc7_1,
gq_sojuj7_1 = @Sojuj7_1,
gq_sojub7_1 = @Sojub7_1,
gq_sojuc7_1 = @Sojuc7_1,
gq_sojucc7_1 = @Sojucc7_1,
gq_whiskeyj7_1 = @Whiskeyj7_1,
gq_whiskeyb7_1 = @Whiskeyb7_1,
gq_whiskeyc7_1 = @Whiskeyc7_1,
gq_whiskeycc7_1 = @Whiskeycc7_1,
gq_makgeollij7_1 = @Makgeollij7_1,
gq_makgeollib7_1 = @Makgeollib7_1,
gq_makgeollic7_1 = @Makgeollic7_1,
gq_makgeollicc7_1 = @Makgeollicc7_1,
gq_winej7_1 = @Winej7_1,
gq_wineb7_1 = @Wineb7_1,
gq_winec7_1 = @Winec7_1,
gq_winecc7_1 = @Winecc7_1,
gq_beerj7_2 = @Beerj7_2,
gq_beerb7_2 = @Beerb7_2,
gq_beerc7_2 = @Beerc7_2,
gq_beercc7_2 = @Beercc7_2,
gq_sojuj7_2 = @Sojuj7_2,
gq_sojub7_2 = @Sojub7_2,
gq_sojuc7_2 = @Sojuc7_2,
gq_sojucc7_2 = @Sojucc7_2,
gq_whiskeyj7_2 = @Whiskeyj7_2,
gq_whiskeyb7_2 = @Whiskeyb7_2,
gq_whiskeyc7_2 = @Whiskeyc7_2,
gq_whiskeycc7_2 = @Whiskeycc7_2,
gq_makgeollij7_2 = @Makgeollij7_2,
gq_makgeollib7_2 = @Makgeollib7_2,
gq_makgeollic7_2 = @Makgeollic7_2,
gq_makgeollicc7_2 = @Makgeollicc7_2,
gq_winej7_2 = @Winej7_2,
gq_wineb7_2 = @Wineb7_2,
gq_winec7_2 = @Winec7_2,
gq_winecc7_2 = @Winecc7_2,
gq_exday8_1 = @Exday8_1,
gq_extime8_2 = @Extime8_2,
gq_exmin8_2 = @Exmin8_2,
gq_exday9_1 = @Exday9_1,
gq_extime9_2 = @Extime9_2,
gq_exmin9_2 = @Exmin9_2,
gq_exday10 = @Exday10,
gq_noin1 = @Noin1,
gq_noin2 = @Noin2,
gq_noin3_1 = @Noin3_1,
gq_noin3_2 = @Noin3_2,
gq_noin3_3 = @Noin3_3,
gq_noin3_4 = @Noin3_4,
gq_noin3_5 = @Noin3_5,
gq_noin3_6 = @Noin3_6,
gq_noin4 = @Noin4,
gq_noin5 = @Noin5,
gq_upuser = @upUser,
gq_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
WHERE
gq_auto = @Auto ";

            // Returns Execute's result as is; a gq.Auto that matches no row updates nothing.
            return Execute(sql, gq);
        }
    }
}
