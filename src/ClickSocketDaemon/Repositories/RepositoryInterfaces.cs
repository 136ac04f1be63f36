/*
 * Declares the data-access contracts that Program.BuildServices maps to concrete repositories as
 * singletons, so services depend on these interfaces rather than on the classes. Most are one- or
 * two-method lookups taking an argument object, while a few take plain strings or numbers. Several
 * pair a read with a Save that returns a long. The interfaces hold no state and impose no call
 * order of their own.
 */
using ClickSocketDaemon.Models;
using cspModels.Cs2002;
using System.Collections.Generic;

namespace ClickSocketDaemon.Repositories
{
    public interface IBhRepository { Bh FindOne(string chart, string yuhyung); Bh FindOne(FindOneArgs args); long Save(Bh bh); }

    /// <summary>
    /// The ch and la table names are parameters because, per the Ch and La model comments, those
    /// tables are split by yyyyMM. The caller picks the month's tables and gets joined ChLa rows
    /// back.
    /// </summary>
    public interface IChLaRepository { IEnumerable<ChLa> GetChLaJoinedList(string chTbl, string laTbl, long gdAuto, string chart, string ymd, string sebuGubun); }

    public interface IConsultRepository { IEnumerable<Consult> Find(FindConsultArgs args); }

    /// <summary>
    /// FindByYmds takes the same arguments plus a set of ymd strings, such as the list FindYmdsDesc
    /// returns. A caller can therefore list dates first and then load rows only for the dates it
    /// keeps.
    /// </summary>
    public interface IDdRepository { IEnumerable<string> FindYmdsDesc(FindPrescriptionArgs args); IEnumerable<Dd> FindByYmds(FindPrescriptionArgs args, IEnumerable<string> ymds); }

    public interface IDoctorRepository { IEnumerable<Doctor> FindAll(); }

    /// <summary>
    /// Only FindByEiAuto is on this contract; SaveManager constructs ExamGenQuestionnaireRepository
    /// directly to reach FindAutoByEiAuto, Save and Update.
    /// </summary>
    public interface IExamGenQuestionnaireRepository { chsMain.Models.ExamGenQuestionnaireModel FindByEiAuto(int eiAuto); }

    /// <summary>
    /// SaveManager likewise creates ExamGumjinRepository directly to call
    /// UpdateQuestionnaireSuccess, which is not part of this interface.
    /// </summary>
    public interface IExamGumjinRepository { IEnumerable<chsMain.Models.ExamGumJinModel> Find(int eiAuto); }

    public interface IFirstChartRepository { IEnumerable<Firstchart> Find(SocketIOLib.WebApp.Dto.GetFirstChartsDto dto); }

    public interface IGd03Repository { IEnumerable<Gd> GetGumsaList(GetGumsaListArgs args); }

    /// <summary>
    /// The ward codes arrive as a separate list alongside the dto, so the caller decides which
    /// wards are included before the query runs.
    /// </summary>
    public interface IIbwonRepository { IEnumerable<IbwonModel> GetWards(SocketIOLib.WebApp.Dto.GetWardsDto dto, List<string> wardCodes); }

    public interface IIlbanFormRepository { IlbanForm FindLatestOne(); }

    public interface IInsulinRepository { IEnumerable<Insulin> Find(FindChartArgs args); }

    public interface IJdRepository { bool Exists(ExistsArgs args); int GetWaitingPatientsCount(string jinchal); long Save(Jd jd); }

    public interface IJoinedIbwonRepository { IEnumerable<JoinedIbwon> Find(FindArgs args); JoinedIbwon FindFirst(FindArgs args); }

    public interface IJupsuInjukRepository { IEnumerable<JupsuInjukModel> FindAll(); }

    /// <summary>
    /// Registered through a factory that passes cs2002 to the JyRepository constructor; its result
    /// type comes from cspModels.Jinryo rather than Cs2002.
    /// </summary>
    public interface IJyRepository { IEnumerable<cspModels.Jinryo.Jy> FindPrescriptions(ArgsBase args); }

    public interface IKcRepository { IEnumerable<Kc> FindAllDesc(KcFindAllDescArgs args); }

    public interface IMySqlRepository { void Ping(); }

    public interface INmessage2Repository { void UpdateAcceptYn(UpdateAcceptYnArgs args); }

    public interface INsIOSheetRepository { IEnumerable<NsIOSheet> Find(FindChartArgs args); }

    public interface INstprRepository { IEnumerable<Nstpr> Find(ArgsBase args); }

    /// <summary>
    /// Save hands back a PiInformation instead of the long that the other Save methods here return.
    /// </summary>
    public interface IPiInformationRepository { bool Exists(string yoyangkiho, string jumin); PiInformation Save(PiInformation pi); }

    public interface IVsRepository
    {
        IEnumerable<Vs> GetVss(ArgsBase args);
        /// <summary>
        /// Delete takes a userId in addition to the int key.
        /// </summary>
        void Delete(int vsAuto, string userId);
        IEnumerable<Vs> GetByDay(string chart, string ymd);
        long Save(Vs vs);
        long Update(Vs vs);
    }

    public interface IWjBhRepository { IEnumerable<WjBh> FindAll(FindArgs args); }

    public interface IWjRepository
    {
        Wj FindByJumin(string jumin);
        IEnumerable<Wj> FindByPhoneNumber(string phoneNumber);
        long Save(Wj wj);
        /// <summary>
        /// GetNextChart returns a single chart string and GetLastCharts a list; neither takes
        /// arguments.
        /// </summary>
        string GetNextChart();
        List<string> GetLastCharts();
    }
}
