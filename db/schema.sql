-- ClickSocketDaemon schema: the EMR database cs2002 and the health-checkup database exam.
CREATE DATABASE IF NOT EXISTS cs2002 DEFAULT CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS exam DEFAULT CHARACTER SET utf8mb4;

USE cs2002;

-- cs2002 tables read/written by the daemon's repositories (src/ClickSocketDaemon/Repositories, src/cspModels).
-- Dates are yyyyMMdd strings, times HHmm/HHmmss strings. Non-key columns are nullable with DEFAULT '':
-- the repositories' INSERTs bind every model property, and some of those may be null.

-- 환자 기본정보 (WjRepository, WjBhRepository, JoinedIbwonRepository)
CREATE TABLE IF NOT EXISTS wj (
  wj_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  wj_chart VARCHAR(20) NOT NULL DEFAULT '',
  wj_suname VARCHAR(50) DEFAULT '',
  wj_csuname VARCHAR(50) DEFAULT '',
  wj_jumin VARCHAR(64) DEFAULT '',
  wj_tel VARCHAR(30) DEFAULT '',
  wj_post VARCHAR(10) DEFAULT '',
  wj_bunji VARCHAR(200) DEFAULT '',
  wj_gongje VARCHAR(20) DEFAULT '',
  wj_fymd VARCHAR(8) DEFAULT '',
  wj_lymd VARCHAR(8) DEFAULT '',
  wj_chamgo TEXT,
  wj_kwamok VARCHAR(20) DEFAULT '',
  wj_jinchal VARCHAR(20) DEFAULT '',
  wj_pdoctor VARCHAR(20) DEFAULT '',
  wj_xray VARCHAR(20) DEFAULT '',
  wj_ibdc VARCHAR(20) DEFAULT '',
  wj_wedc VARCHAR(20) DEFAULT '',
  wj_mansung VARCHAR(50) DEFAULT '',
  wj_username VARCHAR(50) DEFAULT '',
  wj_hptel VARCHAR(30) DEFAULT '',
  wj_email VARCHAR(100) DEFAULT '',
  wj_famnum VARCHAR(20) DEFAULT '',
  wj_hanbang VARCHAR(20) DEFAULT '',
  wj_etc1 VARCHAR(100) DEFAULT '',
  wj_etc2 VARCHAR(100) DEFAULT '',
  wj_etc3 VARCHAR(100) DEFAULT '',
  wj_um VARCHAR(20) DEFAULT '',
  wj_black VARCHAR(20) DEFAULT '',
  wj_memo TEXT,
  wj_wekuk VARCHAR(20) DEFAULT '',
  wj_birthday VARCHAR(8) DEFAULT '',
  wj_etc4 VARCHAR(100) DEFAULT '',
  wj_etc5 VARCHAR(100) DEFAULT '',
  wj_etc6 VARCHAR(100) DEFAULT '',
  wj_etc7 VARCHAR(100) DEFAULT '',
  wj_etc8 VARCHAR(100) DEFAULT '',
  wj_ptseq INT DEFAULT 0,
  wj_juso VARCHAR(200) DEFAULT '',
  wj_etc9 VARCHAR(100) DEFAULT '',
  wj_etc10 VARCHAR(100) DEFAULT '',
  wj_etc11 VARCHAR(100) DEFAULT '',
  wj_etc12 VARCHAR(100) DEFAULT '',
  wj_etc13 VARCHAR(100) DEFAULT '',
  wj_etc14 VARCHAR(100) DEFAULT '',
  wj_etc15 VARCHAR(100) DEFAULT '',
  wj_enctype VARCHAR(20) DEFAULT '',
  wj_sex VARCHAR(2) DEFAULT '',
  wj_rtf LONGTEXT,
  wj_memoRtf LONGTEXT,
  wj_etc16 VARCHAR(100) DEFAULT '',
  wj_etc17 VARCHAR(100) DEFAULT '',
  wj_etc18 VARCHAR(100) DEFAULT '',
  wj_etc19 VARCHAR(100) DEFAULT '',
  wj_etc20 VARCHAR(100) DEFAULT '',
  wj_etc21 VARCHAR(100) DEFAULT '',
  wj_etc22 VARCHAR(100) DEFAULT '',
  wj_etc23 VARCHAR(100) DEFAULT '',
  wj_etc24 VARCHAR(100) DEFAULT '',
  wj_etc25 VARCHAR(100) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 보험 (BhRepository)
CREATE TABLE IF NOT EXISTS bh (
  bh_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  bh_wjauto BIGINT DEFAULT 0,
  bh_chart VARCHAR(20) NOT NULL DEFAULT '',
  bh_chymd VARCHAR(8) DEFAULT '',
  bh_yuhyung VARCHAR(10) DEFAULT '',
  bh_saupkiho VARCHAR(30) DEFAULT '',
  bh_kwange VARCHAR(10) DEFAULT '',
  bh_piboname VARCHAR(50) DEFAULT '',
  bh_pibojumin VARCHAR(64) DEFAULT '',
  bh_jungno VARCHAR(30) DEFAULT '',
  bh_jongbl VARCHAR(10) DEFAULT '',
  bh_upchemyung VARCHAR(100) DEFAULT '',
  bh_sungkiho VARCHAR(30) DEFAULT '',
  bh_sagoymd VARCHAR(8) DEFAULT '',
  bh_okymd VARCHAR(30) DEFAULT '',
  bh_username VARCHAR(50) DEFAULT '',
  bh_acceptno VARCHAR(30) DEFAULT '',
  bh_vouchno VARCHAR(30) DEFAULT '',
  bh_etc1 VARCHAR(100) DEFAULT '',
  bh_etc2 VARCHAR(100) DEFAULT '',
  bh_etc3 VARCHAR(100) DEFAULT '',
  bh_etc4 VARCHAR(100) DEFAULT '',
  bh_etc5 VARCHAR(100) DEFAULT '',
  bh_enctype VARCHAR(20) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 환자별 최신 보험 행 (WjBhRepository: INNER JOIN bh_latest bl ON wj_chart = bh_chart INNER JOIN bh ON bl.bh_auto = bh.bh_auto)
CREATE OR REPLACE VIEW bh_latest AS
SELECT bh_chart, bh_auto FROM (
  SELECT bh_chart, bh_auto,
    ROW_NUMBER() OVER (PARTITION BY bh_chart ORDER BY bh_chymd DESC, bh_auto DESC) AS rn
  FROM bh
) latest
WHERE rn = 1;

-- 접수 (JdRepository)
CREATE TABLE IF NOT EXISTS jd (
  jd_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  jd_ymd VARCHAR(8) NOT NULL DEFAULT '',
  jd_time VARCHAR(6) DEFAULT '',
  jd_chart VARCHAR(20) NOT NULL DEFAULT '',
  jd_jinchal VARCHAR(20) DEFAULT '',
  jd_saup VARCHAR(10) DEFAULT '',
  jd_check VARCHAR(2) DEFAULT '0',
  jd_suname VARCHAR(50) DEFAULT '',
  jd_jumin VARCHAR(64) DEFAULT '',
  jd_sex VARCHAR(2) DEFAULT '',
  jd_nai VARCHAR(10) DEFAULT '',
  jd_boryu VARCHAR(2) DEFAULT '0',
  jd_yuhyung VARCHAR(10) DEFAULT '',
  jd_chymd VARCHAR(8) DEFAULT '',
  jd_gubun VARCHAR(10) DEFAULT '',
  jd_sayu VARCHAR(200) DEFAULT '',
  jd_username VARCHAR(50) DEFAULT '',
  jd_er VARCHAR(10) DEFAULT '',
  jd_chojae VARCHAR(10) DEFAULT '',
  jd_gongsang VARCHAR(10) DEFAULT '',
  jd_yewe VARCHAR(10) DEFAULT '',
  jd_etc1 VARCHAR(100) DEFAULT '',
  jd_etc2 VARCHAR(100) DEFAULT '',
  jd_etc3 VARCHAR(100) DEFAULT '',
  jd_med VARCHAR(10) DEFAULT '',
  jd_inj VARCHAR(10) DEFAULT '',
  jd_lab VARCHAR(10) DEFAULT '',
  jd_pt VARCHAR(10) DEFAULT '',
  jd_xray VARCHAR(10) DEFAULT '',
  jd_indate VARCHAR(14) DEFAULT '',
  jd_update VARCHAR(14) DEFAULT '',
  jd_dcdate VARCHAR(14) DEFAULT '',
  jd_upuser VARCHAR(50) DEFAULT '',
  jd_dcuser VARCHAR(50) DEFAULT '',
  jd_qualify VARCHAR(20) DEFAULT '',
  jd_revisit VARCHAR(20) DEFAULT '',
  jd_etc4 VARCHAR(100) DEFAULT '',
  jd_etc5 VARCHAR(100) DEFAULT '',
  jd_etc6 VARCHAR(100) DEFAULT '',
  jd_etc7 VARCHAR(100) DEFAULT '',
  jd_etc8 VARCHAR(100) DEFAULT '',
  jd_etc9 VARCHAR(100) DEFAULT '',
  jd_etc10 VARCHAR(100) DEFAULT '',
  jd_etc11 VARCHAR(100) DEFAULT '',
  jd_etc12 VARCHAR(100) DEFAULT '',
  jd_etc13 VARCHAR(100) DEFAULT '',
  jd_etc14 VARCHAR(100) DEFAULT '',
  jd_etc15 VARCHAR(100) DEFAULT '',
  jd_consultation VARCHAR(100) DEFAULT '',
  jd_status VARCHAR(20) DEFAULT '',
  jd_fromjinchal VARCHAR(20) DEFAULT '',
  jd_request TEXT,
  jd_consult TEXT,
  jd_etc16 VARCHAR(100) DEFAULT '',
  jd_etc17 VARCHAR(100) DEFAULT '',
  jd_etc18 VARCHAR(100) DEFAULT '',
  jd_etc19 VARCHAR(100) DEFAULT '',
  jd_etc20 VARCHAR(100) DEFAULT '',
  jd_ddnonftf VARCHAR(10) DEFAULT '',
  jd_ddpay VARCHAR(10) DEFAULT '',
  jd_ddjincomplete VARCHAR(10) DEFAULT '',
  jd_chojae1 VARCHAR(10) DEFAULT '',
  jd_etc21 VARCHAR(100) DEFAULT '',
  jd_etc22 VARCHAR(100) DEFAULT '',
  jd_etc23 VARCHAR(100) DEFAULT '',
  jd_etc24 VARCHAR(100) DEFAULT '',
  jd_etc25 VARCHAR(100) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 개인정보 활용 동의 (PiInformationRepository; REPLACE INTO → 요양기관번호+주민번호당 한 행)
CREATE TABLE IF NOT EXISTS piinformation (
  pi_saup VARCHAR(10) DEFAULT '',
  pi_yoyangkiho VARCHAR(20) NOT NULL DEFAULT '',
  pi_jumin VARCHAR(64) NOT NULL DEFAULT '',
  pi_ymd VARCHAR(8) DEFAULT '',
  pi_suname VARCHAR(50) DEFAULT '',
  pi_relationship VARCHAR(20) DEFAULT '',
  pi_username VARCHAR(50) DEFAULT '',
  pi_indate VARCHAR(14) DEFAULT '',
  pi_sign LONGBLOB,
  pi_hospital VARCHAR(100) DEFAULT '',
  pi_etc1 VARCHAR(100) DEFAULT '',
  pi_etc2 VARCHAR(100) DEFAULT '',
  pi_etc3 VARCHAR(100) DEFAULT '',
  pi_etc4 VARCHAR(100) DEFAULT '',
  pi_etc5 VARCHAR(100) DEFAULT '',
  pi_chk1 VARCHAR(2) DEFAULT '',
  pi_chk2 VARCHAR(2) DEFAULT '',
  pi_form VARCHAR(50) DEFAULT '',
  pi_xml LONGTEXT,
  pi_enctype VARCHAR(20) DEFAULT '',
  pi_guardsign LONGBLOB,
  pi_etc6 VARCHAR(100) DEFAULT '',
  pi_etc7 VARCHAR(100) DEFAULT '',
  pi_etc8 VARCHAR(100) DEFAULT '',
  pi_etc9 VARCHAR(100) DEFAULT '',
  pi_etc10 VARCHAR(100) DEFAULT '',
  PRIMARY KEY (pi_yoyangkiho, pi_jumin)
) DEFAULT CHARSET=utf8mb4;

-- 동의서 서식 (IlbanFormRepository)
CREATE TABLE IF NOT EXISTS ilbanform (
  form_code VARCHAR(20) NOT NULL DEFAULT '',
  form_dup INT NOT NULL DEFAULT 0,
  form_xml LONGTEXT,
  PRIMARY KEY (form_code, form_dup)
) DEFAULT CHARSET=utf8mb4;

-- 진료실/의사 (DoctorRepository)
CREATE TABLE IF NOT EXISTS doctor (
  doctor_code VARCHAR(20) NOT NULL PRIMARY KEY,
  doctor_ymd VARCHAR(8) NOT NULL DEFAULT '',
  doctor_jungji VARCHAR(8) DEFAULT '',
  doctor_name VARCHAR(50) DEFAULT '',
  doctor_myung VARCHAR(50) DEFAULT '',
  doctor_kwamok VARCHAR(20) DEFAULT '',
  doctor_gumjin VARCHAR(10) DEFAULT '',
  doctor_saup VARCHAR(2) NOT NULL DEFAULT '1'
) DEFAULT CHARSET=utf8mb4;

-- 활력징후 (VsRepository)
CREATE TABLE IF NOT EXISTS vs (
  vs_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  vs_saup VARCHAR(10) DEFAULT '',
  vs_chart VARCHAR(20) NOT NULL DEFAULT '',
  vs_ibymd VARCHAR(8) DEFAULT '',
  vs_ymd VARCHAR(8) NOT NULL DEFAULT '',
  vs_time VARCHAR(6) DEFAULT '',
  vs_teymd VARCHAR(8) DEFAULT '',
  vs_yuhyung VARCHAR(10) DEFAULT '',
  vs_bscode VARCHAR(20) DEFAULT '',
  vs_jinchal VARCHAR(20) DEFAULT '',
  vs_suname VARCHAR(50) DEFAULT '',
  vs_jumin VARCHAR(64) DEFAULT '',
  vs_nurse VARCHAR(50) DEFAULT '',
  vs_weymd VARCHAR(8) DEFAULT '',
  vs_hulap1 VARCHAR(20) DEFAULT '',
  vs_hulap2 VARCHAR(20) DEFAULT '',
  vs_maekbak VARCHAR(20) DEFAULT '',
  vs_cheon VARCHAR(20) DEFAULT '',
  vs_hohup VARCHAR(20) DEFAULT '',
  vs_weight VARCHAR(20) DEFAULT '',
  vs_height VARCHAR(20) DEFAULT '',
  vs_bmi VARCHAR(20) DEFAULT '',
  vs_intake VARCHAR(20) DEFAULT '',
  vs_urine VARCHAR(20) DEFAULT '',
  vs_stools VARCHAR(20) DEFAULT '',
  vs_fluids VARCHAR(20) DEFAULT '',
  vs_blood VARCHAR(20) DEFAULT '',
  vs_aspiration VARCHAR(20) DEFAULT '',
  vs_drainage VARCHAR(20) DEFAULT '',
  vs_vomitus VARCHAR(20) DEFAULT '',
  vs_username VARCHAR(50) DEFAULT '',
  vs_glucose VARCHAR(20) DEFAULT '',
  vs_spo2 VARCHAR(20) DEFAULT '',
  vs_etc1 VARCHAR(100) DEFAULT '',
  vs_etc2 VARCHAR(100) DEFAULT '',
  vs_etc3 VARCHAR(100) DEFAULT '',
  vs_etc4 VARCHAR(100) DEFAULT '',
  vs_etc5 VARCHAR(100) DEFAULT '',
  vs_dc VARCHAR(1) DEFAULT '0',
  vs_indate VARCHAR(14) DEFAULT '',
  vs_update VARCHAR(14) DEFAULT '',
  vs_dcdate VARCHAR(14) DEFAULT '',
  vs_upuser VARCHAR(50) DEFAULT '',
  vs_dcuser VARCHAR(50) DEFAULT '',
  vs_insign TEXT,
  vs_upsign TEXT,
  vs_dcsign TEXT,
  vs_incert TEXT,
  vs_upcert TEXT,
  vs_dccert TEXT,
  vs_etc6 VARCHAR(100) DEFAULT '',
  vs_etc7 VARCHAR(100) DEFAULT '',
  vs_etc8 VARCHAR(100) DEFAULT '',
  vs_etc9 VARCHAR(100) DEFAULT '',
  vs_etc10 VARCHAR(100) DEFAULT '',
  vs_shift VARCHAR(10) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 관찰기록지 (NstprRepository; cspMiddleware.NstprService.SaveFromVs 가 그날 행을 채운다)
CREATE TABLE IF NOT EXISTS nstpr (
  ntpr_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  ntpr_chart VARCHAR(20) NOT NULL DEFAULT '',
  ntpr_ymd VARCHAR(8) NOT NULL DEFAULT '',
  ntpr_saup VARCHAR(10) DEFAULT '',
  ntpr_bscode VARCHAR(20) DEFAULT '',
  ntpr_ibymd VARCHAR(8) DEFAULT '',
  ntpr_ibterm INT NULL,
  ntpr_jinchal VARCHAR(20) DEFAULT '',
  ntpr_suname VARCHAR(50) DEFAULT '',
  ntpr_yuhyung VARCHAR(10) DEFAULT '',
  ntpr_nai VARCHAR(10) DEFAULT '',
  ntpr_sex VARCHAR(2) DEFAULT '',
  ntpr_bphigh1 VARCHAR(20) DEFAULT '', ntpr_bphigh2 VARCHAR(20) DEFAULT '', ntpr_bphigh3 VARCHAR(20) DEFAULT '', ntpr_bphigh4 VARCHAR(20) DEFAULT '',
  ntpr_bplow1 VARCHAR(20) DEFAULT '', ntpr_bplow2 VARCHAR(20) DEFAULT '', ntpr_bplow3 VARCHAR(20) DEFAULT '', ntpr_bplow4 VARCHAR(20) DEFAULT '',
  ntpr_pulse1 VARCHAR(20) DEFAULT '', ntpr_pulse2 VARCHAR(20) DEFAULT '', ntpr_pulse3 VARCHAR(20) DEFAULT '', ntpr_pulse4 VARCHAR(20) DEFAULT '',
  ntpr_respire1 VARCHAR(20) DEFAULT '', ntpr_respire2 VARCHAR(20) DEFAULT '', ntpr_respire3 VARCHAR(20) DEFAULT '', ntpr_respire4 VARCHAR(20) DEFAULT '',
  ntpr_temperature1 VARCHAR(20) DEFAULT '', ntpr_temperature2 VARCHAR(20) DEFAULT '', ntpr_temperature3 VARCHAR(20) DEFAULT '', ntpr_temperature4 VARCHAR(20) DEFAULT '',
  ntpr_vstime1 VARCHAR(6) DEFAULT '', ntpr_vstime2 VARCHAR(6) DEFAULT '', ntpr_vstime3 VARCHAR(6) DEFAULT '', ntpr_vstime4 VARCHAR(6) DEFAULT '',
  ntpr_glucosetime1 VARCHAR(6) DEFAULT '', ntpr_glucosetime2 VARCHAR(6) DEFAULT '', ntpr_glucosetime3 VARCHAR(6) DEFAULT '', ntpr_glucosetime4 VARCHAR(6) DEFAULT '',
  ntpr_glucose1 VARCHAR(20) DEFAULT '', ntpr_glucose2 VARCHAR(20) DEFAULT '', ntpr_glucose3 VARCHAR(20) DEFAULT '', ntpr_glucose4 VARCHAR(20) DEFAULT '',
  ntpr_insulintime1 VARCHAR(6) DEFAULT '', ntpr_insulintime2 VARCHAR(6) DEFAULT '', ntpr_insulintime3 VARCHAR(6) DEFAULT '', ntpr_insulintime4 VARCHAR(6) DEFAULT '',
  ntpr_ninsulin1 VARCHAR(100) DEFAULT '', ntpr_ninsulin2 VARCHAR(100) DEFAULT '', ntpr_ninsulin3 VARCHAR(100) DEFAULT '', ntpr_ninsulin4 VARCHAR(100) DEFAULT '',
  ntpr_insulin1 VARCHAR(20) DEFAULT '', ntpr_insulin2 VARCHAR(20) DEFAULT '', ntpr_insulin3 VARCHAR(20) DEFAULT '', ntpr_insulin4 VARCHAR(20) DEFAULT '',
  ntpr_oral1 VARCHAR(20) DEFAULT '', ntpr_oral2 VARCHAR(20) DEFAULT '', ntpr_oral3 VARCHAR(20) DEFAULT '',
  ntpr_parenteral1 VARCHAR(20) DEFAULT '', ntpr_parenteral2 VARCHAR(20) DEFAULT '', ntpr_parenteral3 VARCHAR(20) DEFAULT '',
  ntpr_totalintake1 VARCHAR(20) DEFAULT '',
  ntpr_urine1 VARCHAR(20) DEFAULT '', ntpr_urine2 VARCHAR(20) DEFAULT '', ntpr_urine3 VARCHAR(20) DEFAULT '',
  ntpr_stool1 VARCHAR(20) DEFAULT '', ntpr_stool2 VARCHAR(20) DEFAULT '', ntpr_stool3 VARCHAR(20) DEFAULT '',
  ntpr_stooltimes1 VARCHAR(20) DEFAULT '', ntpr_stooltimes2 VARCHAR(20) DEFAULT '', ntpr_stooltimes3 VARCHAR(20) DEFAULT '',
  ntpr_drainage1 VARCHAR(20) DEFAULT '', ntpr_drainage2 VARCHAR(20) DEFAULT '', ntpr_drainage3 VARCHAR(20) DEFAULT '',
  ntpr_fluid1 VARCHAR(100) DEFAULT '', ntpr_fluid2 VARCHAR(100) DEFAULT '', ntpr_fluid3 VARCHAR(100) DEFAULT '',
  ntpr_mixed1 VARCHAR(100) DEFAULT '', ntpr_mixed2 VARCHAR(100) DEFAULT '', ntpr_mixed3 VARCHAR(100) DEFAULT '',
  ntpr_breakfast1 VARCHAR(100) DEFAULT '', ntpr_lunch1 VARCHAR(100) DEFAULT '', ntpr_dinner1 VARCHAR(100) DEFAULT '',
  ntpr_tube1 VARCHAR(20) DEFAULT '', ntpr_tube2 VARCHAR(20) DEFAULT '', ntpr_tube3 VARCHAR(20) DEFAULT '',
  ntpr_tubefeeding1 VARCHAR(100) DEFAULT '', ntpr_tubefeeding2 VARCHAR(100) DEFAULT '', ntpr_tubefeeding3 VARCHAR(100) DEFAULT '',
  ntpr_cprstart VARCHAR(6) DEFAULT '', ntpr_cprend VARCHAR(6) DEFAULT '',
  ntpr_oxygenkeep VARCHAR(20) DEFAULT '', ntpr_oxygenout VARCHAR(20) DEFAULT '', ntpr_oxygen VARCHAR(20) DEFAULT '',
  ntpr_artificialkeep VARCHAR(20) DEFAULT '', ntpr_artificialout VARCHAR(20) DEFAULT '',
  ntpr_ekgstart VARCHAR(20) DEFAULT '', ntpr_ekgend VARCHAR(20) DEFAULT '', ntpr_ekgspo2 VARCHAR(20) DEFAULT '',
  ntpr_tintubation VARCHAR(100) DEFAULT '', ntpr_lintubation1 VARCHAR(100) DEFAULT '', ntpr_cintubation1 VARCHAR(100) DEFAULT '',
  ntpr_foley1 VARCHAR(100) DEFAULT '',
  ntpr_erorder1 VARCHAR(200) DEFAULT '', ntpr_erorder2 VARCHAR(200) DEFAULT '', ntpr_erorder3 VARCHAR(200) DEFAULT '', ntpr_erorder4 VARCHAR(200) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 섭취배설 기록 (NsIOSheetRepository)
CREATE TABLE IF NOT EXISTS nsiosheet (
  io_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  io_chart VARCHAR(20) NOT NULL DEFAULT '',
  io_ymd VARCHAR(8) NOT NULL DEFAULT '',
  io_time VARCHAR(6) DEFAULT '',
  io_shift VARCHAR(10) DEFAULT '',
  io_nurse VARCHAR(50) DEFAULT '',
  io_in_index VARCHAR(50) DEFAULT '',
  io_in_diet_g DOUBLE DEFAULT 0,
  io_in_diet_cal DOUBLE DEFAULT 0,
  io_in_etc VARCHAR(200) DEFAULT '',
  io_in_etc_cc DOUBLE DEFAULT 0,
  io_in_etc_cal DOUBLE DEFAULT 0,
  io_in_water DOUBLE DEFAULT 0,
  io_in_fluid_name VARCHAR(200) DEFAULT '',
  io_in_fluid_cc DOUBLE DEFAULT 0,
  io_in_fluid DOUBLE DEFAULT 0,
  io_out_vomit DOUBLE DEFAULT 0,
  io_out_stool DOUBLE DEFAULT 0,
  io_out_urine_freq DOUBLE DEFAULT 0,
  io_out_urine DOUBLE DEFAULT 0,
  io_out_etc DOUBLE DEFAULT 0,
  io_etc3 VARCHAR(100) DEFAULT '',
  io_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 인슐린 기록 (InsulinRepository)
CREATE TABLE IF NOT EXISTS insulin (
  is_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  is_chart VARCHAR(20) NOT NULL DEFAULT '',
  is_ymd VARCHAR(8) NOT NULL DEFAULT '',
  is_time VARCHAR(6) DEFAULT '',
  is_yscode VARCHAR(20) DEFAULT '',
  is_myung VARCHAR(200) DEFAULT '',
  is_part VARCHAR(50) DEFAULT '',
  is_volume VARCHAR(20) DEFAULT '',
  is_blood VARCHAR(20) DEFAULT '',
  is_urine VARCHAR(20) DEFAULT '',
  is_memo TEXT,
  is_inuser VARCHAR(50) DEFAULT '',
  is_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- kc (KcRepository)
CREATE TABLE IF NOT EXISTS kc (
  kc_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  kc_chart VARCHAR(20) NOT NULL DEFAULT '',
  kc_ymd VARCHAR(8) DEFAULT '',
  kc_kctime VARCHAR(6) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 입원 (JoinedIbwonRepository, IbwonRepository)
CREATE TABLE IF NOT EXISTS it (
  it_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  it_chart VARCHAR(20) NOT NULL DEFAULT '',
  it_ibymd VARCHAR(8) NOT NULL DEFAULT '',
  it_suname VARCHAR(50) DEFAULT '',
  it_birthday VARCHAR(8) DEFAULT '',
  it_sex VARCHAR(2) DEFAULT '',
  it_gubun VARCHAR(2) DEFAULT '',
  it_teymd VARCHAR(8) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 입원 보험 기간 (it 1 : n ich)
CREATE TABLE IF NOT EXISTS ich (
  ch_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  ch_itauto BIGINT NOT NULL,
  ch_saup VARCHAR(10) DEFAULT '',
  ch_yuhyung VARCHAR(10) DEFAULT '',
  ch_startymd VARCHAR(8) DEFAULT '',
  ch_endymd VARCHAR(8) DEFAULT '',
  ch_jabo VARCHAR(2) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 병상 이력: 입원(bsh_chart + bsh_ibymd)의 병상/진료실 이동, bsh_ymd bsh_time 부터 유효
CREATE TABLE IF NOT EXISTS bsh (
  bsh_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  bsh_chart VARCHAR(20) NOT NULL DEFAULT '',
  bsh_ibymd VARCHAR(8) NOT NULL DEFAULT '',
  bsh_ymd VARCHAR(8) NOT NULL DEFAULT '',
  bsh_time VARCHAR(6) DEFAULT '',
  bsh_bscode VARCHAR(20) DEFAULT '',
  bsh_jinchal VARCHAR(20) DEFAULT '',
  bsh_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

DELIMITER $$

-- 입원(chart, ibymd)의 ymd 기준 최신 병상 이력 한 행 (JSON 객체: auto, ymd, time, bscode, jinchal); 없으면 NULL
CREATE OR REPLACE FUNCTION usf_bsh_latestdata(p_chart VARCHAR(20), p_ymd VARCHAR(8), p_ibymd VARCHAR(8))
RETURNS TEXT
READS SQL DATA
BEGIN
  RETURN (
    SELECT JSON_OBJECT('auto', bsh_auto, 'ymd', bsh_ymd, 'time', bsh_time, 'bscode', bsh_bscode, 'jinchal', bsh_jinchal)
    FROM bsh
    WHERE bsh_chart = p_chart
    AND bsh_ibymd = p_ibymd
    AND bsh_ymd <= p_ymd
    AND bsh_dc <> '1'
    ORDER BY bsh_ymd DESC, bsh_time DESC, bsh_auto DESC
    LIMIT 1);
END$$

-- usf_bsh_latestdata 결과의 한 항목 (bscode, jinchal ...); 없으면 ''
CREATE OR REPLACE FUNCTION usf_bsh_conv(p_field VARCHAR(20), p_data TEXT)
RETURNS VARCHAR(200)
DETERMINISTIC
BEGIN
  RETURN IFNULL(JSON_UNQUOTE(JSON_EXTRACT(p_data, CONCAT('$.', p_field))), '');
END$$

DELIMITER ;

-- 협진 (ConsultRepository)
CREATE TABLE IF NOT EXISTS consult (
  con_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  con_chart VARCHAR(20) NOT NULL DEFAULT '',
  con_ymd VARCHAR(8) NOT NULL DEFAULT '',
  con_gubun VARCHAR(10) DEFAULT '',
  con_fromyuhyung VARCHAR(10) DEFAULT '',
  con_fromjinchal VARCHAR(20) DEFAULT '',
  con_request TEXT,
  con_endymd VARCHAR(8) DEFAULT '',
  con_toyuhyung VARCHAR(10) DEFAULT '',
  con_tojinchal VARCHAR(20) DEFAULT '',
  con_consult TEXT,
  con_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 초진기록 (FirstChartRepository)
CREATE TABLE IF NOT EXISTS firstchart (
  fc_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  fc_chart VARCHAR(20) NOT NULL DEFAULT '',
  fc_fymd VARCHAR(8) NOT NULL DEFAULT '',
  fc_time VARCHAR(6) DEFAULT '',
  fc_weibgu VARCHAR(2) DEFAULT '',
  fc_jinchal VARCHAR(20) DEFAULT '',
  fc_cc TEXT, fc_pi TEXT, fc_phx TEXT, fc_shx TEXT, fc_fhx TEXT, fc_ros TEXT,
  fc_plan TEXT, fc_se TEXT, fc_lab TEXT, fc_diag TEXT,
  fc_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 검사 처방 (Gd03Repository)
CREATE TABLE IF NOT EXISTS gd03 (
  gd_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  gd_saup VARCHAR(10) DEFAULT '',
  gd_weibgu VARCHAR(2) DEFAULT '',
  gd_chart VARCHAR(20) NOT NULL DEFAULT '',
  gd_yuhyung VARCHAR(10) DEFAULT '',
  gd_jinchal VARCHAR(20) DEFAULT '',
  gd_ymd VARCHAR(8) NOT NULL DEFAULT '',
  gd_sebugubun VARCHAR(10) DEFAULT '',
  gd_chamgo TEXT,
  gd_sex VARCHAR(2) DEFAULT '',
  gd_nai VARCHAR(10) DEFAULT '',
  gd_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 월 테이블 틀: ch{yyyyMM}, la{yyyyMM}, jy{yyyyMM} 은 CREATE TABLE ch202612 LIKE ch_template 처럼 만든다.
-- 차팅 항목 (ChLaRepository, ch{yyyyMM})
CREATE TABLE IF NOT EXISTS ch_template (
  ch_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  ch_gdauto BIGINT DEFAULT 0,
  ch_chart VARCHAR(20) NOT NULL DEFAULT '',
  ch_ymd VARCHAR(8) NOT NULL DEFAULT '',
  ch_gubun VARCHAR(10) DEFAULT '',
  ch_sebugubun VARCHAR(10) DEFAULT '',
  ch_mcodegubun VARCHAR(2) DEFAULT '',
  ch_yuhyung VARCHAR(10) DEFAULT '',
  ch_jinchal VARCHAR(20) DEFAULT '',
  ch_dup1 INT DEFAULT 0,
  ch_yscode VARCHAR(20) DEFAULT '',
  ch_myung VARCHAR(200) DEFAULT '',
  ch_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 검사 결과 (ChLaRepository, la{yyyyMM}; la_chauto = ch_auto)
CREATE TABLE IF NOT EXISTS la_template (
  la_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  la_gdauto BIGINT DEFAULT 0,
  la_chauto BIGINT DEFAULT 0,
  la_dup INT DEFAULT 0,
  la_submyung VARCHAR(200) DEFAULT '',
  la_danwi VARCHAR(50) DEFAULT '',
  la_finishymd VARCHAR(8) DEFAULT '',
  la_jungsang VARCHAR(100) DEFAULT '',
  la_values VARCHAR(100) DEFAULT '',
  la_etc5 VARCHAR(200) DEFAULT '',
  la_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 진료 내역 (JyRepository, jy{yyyyMM})
CREATE TABLE IF NOT EXISTS jy_template (
  jy_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  jy_chart VARCHAR(20) NOT NULL DEFAULT '',
  jy_ymd VARCHAR(8) NOT NULL DEFAULT '',
  jy_yscode VARCHAR(20) DEFAULT '',
  jy_myung VARCHAR(200) DEFAULT '',
  jy_ilto VARCHAR(20) DEFAULT '',
  jy_haesu VARCHAR(20) DEFAULT '',
  jy_chongto VARCHAR(20) DEFAULT '',
  jy_yongbup VARCHAR(200) DEFAULT '',
  jy_dup INT DEFAULT 0,
  jy_gu VARCHAR(10) DEFAULT '',
  jy_mcauto BIGINT DEFAULT 0,
  jy_dc VARCHAR(1) DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 처방 이력 (DdRepository; 테이블명 = modCommon.HistoryTableNameSeek(chart, isHanbang): 'dd', 한방 'hdd' = 아래 CREATE TABLE hdd LIKE dd)
CREATE TABLE IF NOT EXISTS dd (
  dd_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  dd_chart VARCHAR(20) NOT NULL DEFAULT '',
  dd_ymd VARCHAR(8) NOT NULL DEFAULT '',
  dd_saup VARCHAR(10) DEFAULT '',
  dd_weibgu VARCHAR(2) DEFAULT '',
  dd_yuhyung VARCHAR(10) DEFAULT '',
  dd_jinchal VARCHAR(20) DEFAULT '',
  dd_gubun VARCHAR(2) DEFAULT '',
  dd_dup INT DEFAULT 0,
  dd_hcode VARCHAR(10) DEFAULT '',
  dd_mcode VARCHAR(10) DEFAULT '',
  dd_code VARCHAR(20) DEFAULT '',
  dd_myung VARCHAR(200) DEFAULT '',
  dd_gupyeo VARCHAR(2) DEFAULT '',
  dd_mcseq INT DEFAULT 0,
  dd_ilto VARCHAR(20) DEFAULT '',
  dd_haesu VARCHAR(20) DEFAULT '',
  dd_chongto VARCHAR(20) DEFAULT '',
  dd_yongbup VARCHAR(200) DEFAULT '',
  dd_chim VARCHAR(100) DEFAULT '',
  dd_hyul1 VARCHAR(20) DEFAULT '',
  dd_hyul2 VARCHAR(20) DEFAULT '',
  dd_hyul3 VARCHAR(20) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 태블릿 노트 (cspRepositories.Cs2002 TnoteRepository / TnoteItemRepository)
CREATE TABLE IF NOT EXISTS tnote (
  id BIGINT AUTO_INCREMENT PRIMARY KEY,
  chart VARCHAR(20) NOT NULL DEFAULT '',
  ymd VARCHAR(8) NOT NULL DEFAULT '',
  kind VARCHAR(20) DEFAULT '',
  user_id VARCHAR(50) DEFAULT '',
  indate VARCHAR(14) DEFAULT '',
  updatedate VARCHAR(14) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS tnote_item (
  id BIGINT AUTO_INCREMENT PRIMARY KEY,
  tnote_id BIGINT NOT NULL,
  page INT NOT NULL DEFAULT 0,
  image LONGBLOB
) DEFAULT CHARSET=utf8mb4;

-- 건강보험 자격조회 결과 (cspCareSupply.clsCareSupply.FetchPatInfoCert 저장, Nmessage2Repository.UpdateAcceptYn 갱신)
CREATE TABLE IF NOT EXISTS nmessage2 (
  msg2_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  msg2_yoyangkiho VARCHAR(20) NOT NULL DEFAULT '',
  msg2_ymd VARCHAR(8) NOT NULL DEFAULT '',
  msg2_jumin VARCHAR(64) NOT NULL DEFAULT '',
  msg2_saup VARCHAR(10) NOT NULL DEFAULT '',
  msg2_jinchal VARCHAR(20) NOT NULL DEFAULT '',
  msg2_chart VARCHAR(20) NOT NULL DEFAULT '',
  msg2_suname VARCHAR(50) NOT NULL DEFAULT '',
  msg2_etc5 VARCHAR(10) NOT NULL DEFAULT '',
  msg2_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  msg2_sedaejunm VARCHAR(50) NOT NULL DEFAULT '',
  msg2_jongbl VARCHAR(10) NOT NULL DEFAULT '',
  msg2_asylmsym VARCHAR(50) NOT NULL DEFAULT '',
  msg2_protadminsym VARCHAR(50) NOT NULL DEFAULT '',
  msg2_disregprson1 VARCHAR(50) NOT NULL DEFAULT '',
  msg2_disregprson3 VARCHAR(50) NOT NULL DEFAULT ''
);

-- 설정 저장소 (BaseListData.SocketDaemon.ID/PW, SettingsText.SocketDaemonPingDate)
CREATE TABLE IF NOT EXISTS settings (
  set_section VARCHAR(50) NOT NULL,
  set_key VARCHAR(50) NOT NULL,
  set_value TEXT,
  PRIMARY KEY (set_section, set_key)
) DEFAULT CHARSET=utf8mb4;

-- 저장/수정/삭제 이력 (CsLog.Save)
CREATE TABLE IF NOT EXISTS cslog (
  log_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  log_ymd VARCHAR(8) NOT NULL DEFAULT '',
  log_time VARCHAR(6) NOT NULL DEFAULT '',
  log_database VARCHAR(50) DEFAULT '',
  log_table VARCHAR(50) DEFAULT '',
  log_kind VARCHAR(10) DEFAULT '',
  log_userid VARCHAR(50) DEFAULT '',
  log_where TEXT
) DEFAULT CHARSET=utf8mb4;

-- 사용자 (mem_pw = 비밀번호 UTF-8 의 SHA-256 hex, 소문자 64자)
-- mem_bu '11' = 간호사, 간호사의 mem_jinchal = 간호단위 (bscode.bs_ward)
CREATE TABLE IF NOT EXISTS member (
  mem_id VARCHAR(50) NOT NULL PRIMARY KEY,
  mem_pw VARCHAR(64) NOT NULL DEFAULT '',
  mem_name VARCHAR(50) DEFAULT '',
  mem_bu VARCHAR(10) DEFAULT '',
  mem_part VARCHAR(50) DEFAULT '',
  mem_jinchal VARCHAR(20) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 병원 설정 한 행 (setup137 'Y' = 개인정보 동의 확인, use_reading 'Y' = 열람 기간 제한)
CREATE TABLE IF NOT EXISTS setup (
  setup_id INT NOT NULL PRIMARY KEY,
  setup137 VARCHAR(1) NOT NULL DEFAULT '',
  use_reading VARCHAR(1) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 사업장 (wk_saup 은 modCommon.WKSREC 의 index, wk_ksetup11 'Y' = 한방)
CREATE TABLE IF NOT EXISTS wksetup (
  wk_saup VARCHAR(2) NOT NULL PRIMARY KEY,
  wk_yoyangno VARCHAR(20) DEFAULT '',
  wk_sangho VARCHAR(100) DEFAULT '',
  wk_ksetup11 VARCHAR(1) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 공통 코드 (modCommon.CodeMyungSeek)
CREATE TABLE IF NOT EXISTS code (
  code_group VARCHAR(20) NOT NULL,
  code_code VARCHAR(20) NOT NULL,
  code_myung VARCHAR(100) DEFAULT '',
  PRIMARY KEY (code_group, code_code)
) DEFAULT CHARSET=utf8mb4;

-- 진료과목 (modCommon.KwamokNameSeek)
CREATE TABLE IF NOT EXISTS kwamok (
  km_code VARCHAR(20) NOT NULL PRIMARY KEY,
  km_name VARCHAR(50) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 경혈 (HhyRepository.GetHyMyung)
CREATE TABLE IF NOT EXISTS hhy (
  hy_code VARCHAR(20) NOT NULL PRIMARY KEY,
  hy_myung VARCHAR(100) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 병동(bs_code 3자리)/병실(7자리) 이름; 병상 코드 bsh_bscode = 병동 3 + 병실 4 + 병상 2
-- 병동 행의 bs_ward = 그 병동을 보는 간호단위 (member.mem_jinchal)
CREATE TABLE IF NOT EXISTS bscode (
  bs_code VARCHAR(9) NOT NULL PRIMARY KEY,
  bs_name VARCHAR(50) DEFAULT '',
  bs_ward VARCHAR(20) DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

INSERT IGNORE INTO setup (setup_id, setup137, use_reading) VALUES (1, 'Y', 'N');
INSERT IGNORE INTO wksetup (wk_saup, wk_yoyangno, wk_sangho, wk_ksetup11) VALUES
  ('1', '12345678', '클릭병원', 'N'),
  ('2', '12345679', '클릭한방병원', 'Y');
INSERT IGNORE INTO code (code_group, code_code, code_myung) VALUES
  ('유형', '11', '건강보험'),
  ('유형', '21', '의료급여1종'),
  ('유형', '22', '의료급여2종');
INSERT IGNORE INTO kwamok (km_code, km_name) VALUES
  ('00', '일반의'),
  ('01', '내과'),
  ('04', '외과'),
  ('05', '정형외과'),
  ('11', '소아청소년과'),
  ('23', '가정의학과');
INSERT IGNORE INTO bscode (bs_code, bs_name, bs_ward) VALUES
  ('001', '1병동', '1'),
  ('0010101', '101호', '');

-- hdd = 한방 처방 이력 (dd 와 같은 구조)
CREATE TABLE IF NOT EXISTS hdd LIKE dd;

-- 간호기록 (cspModCommon.NsData)
CREATE TABLE IF NOT EXISTS ns (
  ns_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  ns_chart VARCHAR(20) NOT NULL DEFAULT '',
  ns_ymd VARCHAR(8) NOT NULL DEFAULT '',
  ns_time VARCHAR(6) NOT NULL DEFAULT '',
  ns_nurse VARCHAR(50) NOT NULL DEFAULT '',
  ns_neyong1 TEXT,
  ns_neyong2 TEXT,
  ns_dc VARCHAR(1) NOT NULL DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 경과기록 (cspModCommon.ProgressNoteData)
CREATE TABLE IF NOT EXISTS progressnote (
  prog_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  prog_chart VARCHAR(20) NOT NULL DEFAULT '',
  prog_ymd VARCHAR(8) NOT NULL DEFAULT '',
  prog_time VARCHAR(6) NOT NULL DEFAULT '',
  prog_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  prog_progress TEXT,
  prog_username VARCHAR(50) NOT NULL DEFAULT '',
  prog_jinchal VARCHAR(20) NOT NULL DEFAULT '',
  prog_dc VARCHAR(1) NOT NULL DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- 물리치료 경과 (cspModCommon.PtProgressData)
CREATE TABLE IF NOT EXISTS ptprogress (
  pp_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  pp_chart VARCHAR(20) NOT NULL DEFAULT '',
  pp_ymd VARCHAR(8) NOT NULL DEFAULT '',
  pp_yscode VARCHAR(20) NOT NULL DEFAULT '',
  pp_ysmyung VARCHAR(200) NOT NULL DEFAULT '',
  pp_progress TEXT,
  pp_opername VARCHAR(50) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- EMR 서식/스캔 목록 (cspModCommon.EMRChartFormsData; ecf_etc2 = 'SCAN' 스캔)
CREATE TABLE IF NOT EXISTS emrchartforms (
  ecf_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  ecf_chart VARCHAR(20) NOT NULL DEFAULT '',
  ecf_ymd VARCHAR(8) NOT NULL DEFAULT '',
  ecf_mrfcode VARCHAR(20) NOT NULL DEFAULT '',
  ecf_mrfname VARCHAR(200) NOT NULL DEFAULT '',
  ecf_etc2 VARCHAR(50) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- EMR 서식/스캔 이미지 페이지 (cspModCommon.EMRF_Data; emrf_image = gzip 이미지)
CREATE TABLE IF NOT EXISTS emrf (
  emrf_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
  emrf_ecfauto BIGINT NOT NULL,
  emrf_mrfcode VARCHAR(20) NOT NULL DEFAULT '',
  emrf_dup INT NOT NULL DEFAULT 1,
  emrf_image LONGBLOB
) DEFAULT CHARSET=utf8mb4;

-- 건강검진 DB (exam): 접수, 인적사항, 검진유형/오더, 문진표와 작성 상태
USE exam;

CREATE TABLE IF NOT EXISTS exam_injuk (
    ei_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
    ei_name VARCHAR(50),
    ei_jindan_target VARCHAR(100),
    ei_birth VARCHAR(8),
    ei_sex VARCHAR(1)
);

CREATE TABLE IF NOT EXISTS exam_jupsu (
    ej_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
    ej_eiauto BIGINT NOT NULL,
    ej_ymd VARCHAR(8) NOT NULL,
    ej_dc VARCHAR(1) NOT NULL DEFAULT '0',
    ej_indate VARCHAR(14)
);

-- 문진표 작성 상태: *_qn 은 작성 여부, es_lifestyle_* 는 '1' 이상이면 작성됨
CREATE TABLE IF NOT EXISTS exam_status (
    es_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
    es_eiauto BIGINT NOT NULL,
    es_generalqn TINYINT(1) NOT NULL DEFAULT 0,
    es_cancerqn TINYINT(1) NOT NULL DEFAULT 0,
    es_oralqn TINYINT(1) NOT NULL DEFAULT 0,
    es_lifestyleqn TINYINT(1) NOT NULL DEFAULT 0,
    es_lifestyle_alcohol VARCHAR(1) NOT NULL DEFAULT '0',
    es_lifestyle_exercise VARCHAR(1) NOT NULL DEFAULT '0',
    es_lifestyle_nutrition VARCHAR(1) NOT NULL DEFAULT '0',
    es_lifestyle_overweight VARCHAR(1) NOT NULL DEFAULT '0',
    es_lifestyle_smoking VARCHAR(1) NOT NULL DEFAULT '0',
    UNIQUE KEY uk_es_eiauto (es_eiauto)
);

-- 수검자별 검진 유형 (A0 일반, ZZ 추가/생활습관, C0 구강, D* 암 ...) 과 추가검사 대상
CREATE TABLE IF NOT EXISTS exam_gumjin (
    eg_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
    eg_eiauto BIGINT NOT NULL,
    eg_yuhyung VARCHAR(10) NOT NULL,
    eg_question TINYINT(1) NOT NULL DEFAULT 0,
    eg_noin TINYINT(1) NOT NULL DEFAULT 0,
    eg_depression TINYINT(1) NOT NULL DEFAULT 0,
    eg_cognitive TINYINT(1) NOT NULL DEFAULT 0,
    eg_lifestyle TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS exam_gumjinorder (
    go_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
    go_ejauto BIGINT NOT NULL,
    go_yuhyung VARCHAR(10) NOT NULL
);

-- 일반검진 판정: 흡연/음주/운동 '2' 는 생활습관 평가 대상
CREATE TABLE IF NOT EXISTS exam_general (
    gn_eiauto BIGINT NOT NULL PRIMARY KEY,
    gn_j_smoking VARCHAR(1),
    gn_j_alcohol VARCHAR(1),
    gn_j_exercise VARCHAR(1)
);

CREATE TABLE IF NOT EXISTS exam_genquestionnaire (
    gq_auto BIGINT AUTO_INCREMENT PRIMARY KEY,
    gq_eiauto BIGINT NOT NULL,
    gq_dis1_1 VARCHAR(10), gq_dis1_2 VARCHAR(10), gq_dis1_3 VARCHAR(10), gq_dis1_4 VARCHAR(10),
    gq_dis1_5 VARCHAR(10), gq_dis1_6 VARCHAR(10), gq_dis1_7 VARCHAR(10), gq_med1_1 VARCHAR(10),
    gq_med1_2 VARCHAR(10), gq_med1_3 VARCHAR(10), gq_med1_4 VARCHAR(10), gq_med1_5 VARCHAR(10),
    gq_med1_6 VARCHAR(10), gq_med1_7 VARCHAR(10), gq_dis2_1 VARCHAR(10), gq_dis2_2 VARCHAR(10),
    gq_dis2_3 VARCHAR(10), gq_dis2_4 VARCHAR(10), gq_dis2_5 VARCHAR(10), gq_dis3 VARCHAR(10),
    gq_smoking4 VARCHAR(10), gq_smoking4_1 VARCHAR(10), gq_smoking_total4_1 VARCHAR(10), gq_smoking_g4_1 VARCHAR(10),
    gq_smoking_y4_1 VARCHAR(10), gq_smoking5 VARCHAR(10), gq_smoking5_1 VARCHAR(10), gq_smoking_total5_1 VARCHAR(10),
    gq_smoking_g5_1 VARCHAR(10), gq_smoking_y5_1 VARCHAR(10), gq_smoking6 VARCHAR(10), gq_smoking6_1 VARCHAR(10),
    gq_alcohol_jugi VARCHAR(10), gq_alcohol7 VARCHAR(10), gq_beerj7_1 VARCHAR(10), gq_beerb7_1 VARCHAR(10),
    gq_beerc7_1 VARCHAR(10), gq_beercc7_1 VARCHAR(10), gq_sojuj7_1 VARCHAR(10), gq_sojub7_1 VARCHAR(10),
    gq_sojuc7_1 VARCHAR(10), gq_sojucc7_1 VARCHAR(10), gq_whiskeyj7_1 VARCHAR(10), gq_whiskeyb7_1 VARCHAR(10),
    gq_whiskeyc7_1 VARCHAR(10), gq_whiskeycc7_1 VARCHAR(10), gq_makgeollij7_1 VARCHAR(10), gq_makgeollib7_1 VARCHAR(10),
    gq_makgeollic7_1 VARCHAR(10), gq_makgeollicc7_1 VARCHAR(10), gq_winej7_1 VARCHAR(10), gq_wineb7_1 VARCHAR(10),
    gq_winec7_1 VARCHAR(10), gq_winecc7_1 VARCHAR(10), gq_beerj7_2 VARCHAR(10), gq_beerb7_2 VARCHAR(10),
    gq_beerc7_2 VARCHAR(10), gq_beercc7_2 VARCHAR(10), gq_sojuj7_2 VARCHAR(10), gq_sojub7_2 VARCHAR(10),
    gq_sojuc7_2 VARCHAR(10), gq_sojucc7_2 VARCHAR(10), gq_whiskeyj7_2 VARCHAR(10), gq_whiskeyb7_2 VARCHAR(10),
    gq_whiskeyc7_2 VARCHAR(10), gq_whiskeycc7_2 VARCHAR(10), gq_makgeollij7_2 VARCHAR(10), gq_makgeollib7_2 VARCHAR(10),
    gq_makgeollic7_2 VARCHAR(10), gq_makgeollicc7_2 VARCHAR(10), gq_winej7_2 VARCHAR(10), gq_wineb7_2 VARCHAR(10),
    gq_winec7_2 VARCHAR(10), gq_winecc7_2 VARCHAR(10), gq_exday8_1 VARCHAR(10), gq_extime8_2 VARCHAR(10),
    gq_exmin8_2 VARCHAR(10), gq_exday9_1 VARCHAR(10), gq_extime9_2 VARCHAR(10), gq_exmin9_2 VARCHAR(10),
    gq_exday10 VARCHAR(10), gq_noin1 VARCHAR(10), gq_noin2 VARCHAR(10), gq_noin3_1 VARCHAR(10),
    gq_noin3_2 VARCHAR(10), gq_noin3_3 VARCHAR(10), gq_noin3_4 VARCHAR(10), gq_noin3_5 VARCHAR(10),
    gq_noin3_6 VARCHAR(10), gq_noin4 VARCHAR(10), gq_noin5 VARCHAR(10),
    gq_inuser VARCHAR(20), gq_indate VARCHAR(14), gq_upuser VARCHAR(20), gq_update VARCHAR(14),
    UNIQUE KEY uk_gq_eiauto (gq_eiauto)
);

CREATE TABLE IF NOT EXISTS exam_depression (
    dp_eiauto BIGINT NOT NULL PRIMARY KEY,
    dp_item1 VARCHAR(20), dp_item2 VARCHAR(20), dp_item3 VARCHAR(20), dp_item4 VARCHAR(20),
    dp_item5 VARCHAR(20), dp_item6 VARCHAR(20), dp_item7 VARCHAR(20), dp_item8 VARCHAR(20),
    dp_item9 VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS exam_coglmp (
    cg_eiauto BIGINT NOT NULL PRIMARY KEY,
    cg_item1 VARCHAR(20), cg_item2 VARCHAR(20), cg_item3 VARCHAR(20), cg_item4 VARCHAR(20),
    cg_item5 VARCHAR(20), cg_item6 VARCHAR(20), cg_item7 VARCHAR(20), cg_item8 VARCHAR(20),
    cg_item9 VARCHAR(20), cg_item10 VARCHAR(20), cg_item11 VARCHAR(20), cg_item12 VARCHAR(20),
    cg_item13 VARCHAR(20), cg_item14 VARCHAR(20), cg_item15 VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS exam_smoking (
    sm_eiauto BIGINT NOT NULL PRIMARY KEY,
    sm_item1 VARCHAR(20), sm_item2 VARCHAR(20), sm_item3 VARCHAR(20), sm_item4 VARCHAR(20),
    sm_item5 VARCHAR(20), sm_item6 VARCHAR(20), sm_item7 VARCHAR(20), sm_item8 VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS exam_alcohol (
    al_eiauto BIGINT NOT NULL PRIMARY KEY,
    al_item1 VARCHAR(20), al_item2_1 VARCHAR(20), al_item2_2 VARCHAR(20), al_item3 VARCHAR(20),
    al_item4 VARCHAR(20), al_item5 VARCHAR(20), al_item6 VARCHAR(20), al_item7 VARCHAR(20),
    al_item8 VARCHAR(20), al_item9 VARCHAR(20), al_item10 VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS exam_exercise (
    ex_eiauto BIGINT NOT NULL PRIMARY KEY,
    ex_item1_1 VARCHAR(20), ex_item1_2day VARCHAR(20), ex_item1_3time VARCHAR(20), ex_item1_3min VARCHAR(20),
    ex_item1_4 VARCHAR(20), ex_item1_5day VARCHAR(20), ex_item1_6time VARCHAR(20), ex_item1_6min VARCHAR(20),
    ex_item2_1 VARCHAR(20), ex_item2_2day VARCHAR(20), ex_item2_3time VARCHAR(20), ex_item2_3min VARCHAR(20),
    ex_item3_1 VARCHAR(20), ex_item3_2day VARCHAR(20), ex_item3_3time VARCHAR(20), ex_item3_3min VARCHAR(20),
    ex_item3_4 VARCHAR(20), ex_item3_5day VARCHAR(20), ex_item3_6time VARCHAR(20), ex_item3_6min VARCHAR(20),
    ex_item4_1time VARCHAR(20), ex_item4_1min VARCHAR(20), ex_item5 VARCHAR(20), ex_item6 VARCHAR(20),
    ex_item7 VARCHAR(20), ex_item8 VARCHAR(20), ex_item9 VARCHAR(20), ex_item10 VARCHAR(20),
    ex_item11 VARCHAR(20), ex_item12 VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS exam_nutrition (
    nt_eiauto BIGINT NOT NULL PRIMARY KEY,
    nt_item1 VARCHAR(20), nt_item2 VARCHAR(20), nt_item3 VARCHAR(20), nt_item4 VARCHAR(20),
    nt_item5 VARCHAR(20), nt_item6 VARCHAR(20), nt_item7 VARCHAR(20), nt_item8 VARCHAR(20),
    nt_item9 VARCHAR(20), nt_item10 VARCHAR(20), nt_item11 VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS exam_overweight (
    ow_eiauto BIGINT NOT NULL PRIMARY KEY,
    ow_item1 VARCHAR(20), ow_item2 VARCHAR(20), ow_item3 VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS exam_cancerquestionnaire (
    cq_eiauto BIGINT NOT NULL PRIMARY KEY,
    cq_sel1 VARCHAR(10), cq_sel1text TEXT, cq_sel2 VARCHAR(10), cq_sel2text TEXT,
    cq_sel3_gc VARCHAR(10), cq_sel3_gc_me VARCHAR(10), cq_sel3_gc_parents VARCHAR(10), cq_sel3_gc_bro VARCHAR(10),
    cq_sel3_gc_sis VARCHAR(10), cq_sel3_gc_kids VARCHAR(10), cq_sel3_bc VARCHAR(10), cq_sel3_bc_me VARCHAR(10),
    cq_sel3_bc_parents VARCHAR(10), cq_sel3_bc_bro VARCHAR(10), cq_sel3_bc_sis VARCHAR(10), cq_sel3_bc_kids VARCHAR(10),
    cq_sel3_crc VARCHAR(10), cq_sel3_crc_me VARCHAR(10), cq_sel3_crc_parents VARCHAR(10), cq_sel3_crc_bro VARCHAR(10),
    cq_sel3_crc_sis VARCHAR(10), cq_sel3_crc_kids VARCHAR(10), cq_sel3_hcc VARCHAR(10), cq_sel3_hcc_me VARCHAR(10),
    cq_sel3_hcc_parents VARCHAR(10), cq_sel3_hcc_bro VARCHAR(10), cq_sel3_hcc_sis VARCHAR(10), cq_sel3_hcc_kids VARCHAR(10),
    cq_sel3_cc VARCHAR(10), cq_sel3_cc_me VARCHAR(10), cq_sel3_cc_parents VARCHAR(10), cq_sel3_cc_bro VARCHAR(10),
    cq_sel3_cc_sis VARCHAR(10), cq_sel3_cc_kids VARCHAR(10), cq_sel3_lc VARCHAR(10), cq_sel3_lc_me VARCHAR(10),
    cq_sel3_lc_parents VARCHAR(10), cq_sel3_lc_bro VARCHAR(10), cq_sel3_lc_sis VARCHAR(10), cq_sel3_lc_kids VARCHAR(10),
    cq_sel3_other VARCHAR(10), cq_sel3_other_me VARCHAR(10), cq_sel3_other_parents VARCHAR(10), cq_sel3_other_bro VARCHAR(10),
    cq_sel3_other_sis VARCHAR(10), cq_sel3_other_kids VARCHAR(10), cq_sel3_otherkind TEXT, cq_sel4_1 VARCHAR(10),
    cq_sel4_2 VARCHAR(10), cq_sel4_3 VARCHAR(10), cq_sel4_4 VARCHAR(10), cq_sel4_5 VARCHAR(10),
    cq_sel4_6 VARCHAR(10), cq_sel4_7 VARCHAR(10), cq_sel4_8 VARCHAR(10), cq_sel5 VARCHAR(10),
    cq_sel5_1_chk VARCHAR(10), cq_sel5_2_chk VARCHAR(10), cq_sel5_3_chk VARCHAR(10), cq_sel5_4_chk VARCHAR(10),
    cq_sel5_5_chk VARCHAR(10), cq_sel6 VARCHAR(10), cq_sel6_1_chk VARCHAR(10), cq_sel6_2_chk VARCHAR(10),
    cq_sel6_3_chk VARCHAR(10), cq_sel6_4_chk VARCHAR(10), cq_sel6_5_chk VARCHAR(10), cq_sel7 VARCHAR(10),
    cq_sel7_1_chk VARCHAR(10), cq_sel7_2_chk VARCHAR(10), cq_sel7_3_chk VARCHAR(10), cq_sel7_4_chk VARCHAR(10),
    cq_sel7_5_chk VARCHAR(10), cq_sel8 VARCHAR(10), cq_sel8_1_chk VARCHAR(10), cq_sel8_2_chk VARCHAR(10),
    cq_sel8_3_chk VARCHAR(10), cq_sel8_4_chk VARCHAR(10), cq_sel8_5_chk VARCHAR(10), cq_sel8_6_chk VARCHAR(10),
    cq_sel9 VARCHAR(10), cq_sel9_age VARCHAR(10), cq_sel10 VARCHAR(10), cq_sel10_age VARCHAR(10),
    cq_sel11 VARCHAR(10), cq_sel12 VARCHAR(10), cq_sel13 VARCHAR(10), cq_sel14 VARCHAR(10),
    cq_sel15 VARCHAR(10)
);

