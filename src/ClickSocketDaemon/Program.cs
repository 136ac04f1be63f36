/*
 * Starts the desktop app. The static constructor swaps in the default HTTP encoder before Main
 * runs. Main then registers column maps, sets WinForms rendering options, builds the dependency
 * container and hands a new MainForm to the resolved IHsController. The controller gets its view
 * before the message loop starts, and it initializes only once the form is first shown.
 * BuildServices is public so the same container can be built outside Main. Every registration in
 * it is a singleton, so each interface resolves to one shared instance for the provider's
 * lifetime.
 */
using ClickSocketDaemon.Controllers;
using ClickSocketDaemon.Repositories;
using ClickSocketDaemon.Router;
using ClickSocketDaemon.Services;
using ClickSocketDaemon.Views;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows.Forms;

namespace ClickSocketDaemon
{
    public static class Program
    {
        /// <summary> Mono: System.Web 이 인코더 설정을 읽으면서 앱 설정(appSettings)을 웹 설정으로 바꾸지 않도록 기본 인코더를 지정 </summary>
        static Program()
        {
            // A static constructor runs before the first access to any static member of Program,
            // Main included, so the encoder is set before any configuration or web utility code is
            // touched.
            System.Web.Util.HttpEncoder.Current = System.Web.Util.HttpEncoder.Default;
        }

        /// <summary>
        /// WinForms needs the UI thread in a single-threaded COM apartment for dialogs, clipboard
        /// and drag-and-drop; without this attribute those features fail.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Called before the container is built and before any repository or setup query can
            // run, so whatever mapping it registers is already active for the first read.
            DapperColumnMap.Register();
            // Both rendering calls must come before any window is created.
            // SetCompatibleTextRenderingDefault throws InvalidOperationException once a window
            // exists, so MainForm is built only afterwards.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Building the provider does not yet create the singletons; each one is constructed
            // the first time it, or something depending on it, is resolved.
            var provider = BuildServices();
            // Resolving the controller also constructs whatever registered services its
            // constructor needs. GetRequiredService throws if IHsController is not registered.
            var controller = provider.GetRequiredService<IHsController>();
            var form = new MainForm();
            // The view is attached before Application.Run, so the controller already holds the
            // form when the Shown handler fires.
            controller.SetView(form);
            // Shown fires once, the first time the form is displayed, so Initialize runs on the UI
            // thread after the window handle exists rather than while the form is still being
            // built.
            form.Shown += (s, e) => controller.Initialize();
            // Blocks on the message loop until the form closes.
            Application.Run(form);
        }

        /// <summary> 서비스 / 저장소 등록 (테스트에서도 같은 구성을 사용) </summary>
        public static ServiceProvider BuildServices()
        {
            var services = new ServiceCollection();

            // 소켓 / 계정
            services.AddSingleton<ISockIOHsService, SockIOHsService>();
            services.AddSingleton<ISockClickDeskHsService, SockClickDeskHsService>();
            services.AddSingleton<ISockIOWebAppService, SockIOWebAppService>();
            services.AddSingleton<IHsService, HsService>();
            services.AddSingleton<IApiService, ApiService>();
            services.AddSingleton<IHsUserService, HsUserService>();
            services.AddSingleton<ICacheService, CacheService>();

            // 웹앱 조회 / 저장
            services.AddSingleton<IGetPatientService, GetPatientService>();
            services.AddSingleton<IGetPrescriptionsService, GetPrescriptionsService>();
            services.AddSingleton<IGetFirstChartsService, GetFirstChartsService>();
            services.AddSingleton<IGetProgressNotesService, GetProgressNotesService>();
            services.AddSingleton<IGetNursingRecordsService, GetNursingRecordsService>();
            services.AddSingleton<IGetVitalSignsService, GetVitalSignsService>();
            services.AddSingleton<IGetIOSheetsService, GetIOSheetsService>();
            services.AddSingleton<IGetInsulinsService, GetInsulinsService>();
            services.AddSingleton<IGetLabsService, GetLabsService>();
            services.AddSingleton<IGetConsultationsService, GetConsultationsService>();
            services.AddSingleton<IGetWardsService, GetWardsService>();
            services.AddSingleton<IVsService, VsService>();
            services.AddSingleton<ITnoteService, TnoteService>();
            services.AddSingleton<IPatientInfoService, PatientInfoService>();

            // 저장소
            services.AddSingleton<IBhRepository, BhRepository>();
            services.AddSingleton<IChLaRepository, ChLaRepository>();
            services.AddSingleton<IConsultRepository, ConsultRepository>();
            services.AddSingleton<IDdRepository, DdRepository>();
            services.AddSingleton<IDoctorRepository, DoctorRepository>();
            services.AddSingleton<IExamGenQuestionnaireRepository, ExamGenQuestionnaireRepository>();
            services.AddSingleton<IExamGumjinRepository, ExamGumjinRepository>();
            services.AddSingleton<IFirstChartRepository, FirstChartRepository>();
            services.AddSingleton<IGd03Repository, Gd03Repository>();
            services.AddSingleton<IIbwonRepository, IbwonRepository>();
            services.AddSingleton<IIlbanFormRepository, IlbanFormRepository>();
            services.AddSingleton<IInsulinRepository, InsulinRepository>();
            services.AddSingleton<IJdRepository, JdRepository>();
            services.AddSingleton<IJoinedIbwonRepository, JoinedIbwonRepository>();
            services.AddSingleton<IJupsuInjukRepository, JupsuInjukRepository>();
            // The only registration built with a factory, because JyRepository needs a constructor
            // argument, here the string cs2002, that the container cannot supply by itself.
            services.AddSingleton<IJyRepository>(_ => new JyRepository("cs2002"));
            services.AddSingleton<IKcRepository, KcRepository>();
            services.AddSingleton<IMySqlRepository, MySqlRepository>();
            services.AddSingleton<INmessage2Repository, Nmessage2Repository>();
            services.AddSingleton<INsIOSheetRepository, NsIOSheetRepository>();
            services.AddSingleton<INstprRepository, NstprRepository>();
            services.AddSingleton<IPiInformationRepository, PiInformationRepository>();
            services.AddSingleton<IVsRepository, VsRepository>();
            services.AddSingleton<IWjBhRepository, WjBhRepository>();
            services.AddSingleton<IWjRepository, WjRepository>();
            // These three types are fully qualified because cspRepositories.Cs2002 is not among
            // the using directives.
            services.AddSingleton<cspRepositories.Cs2002.ITnoteRepository, cspRepositories.Cs2002.TnoteRepository>();
            services.AddSingleton<cspRepositories.Cs2002.ITnoteItemRepository, cspRepositories.Cs2002.TnoteItemRepository>();
            services.AddSingleton<cspRepositories.Cs2002.ILogService, cspRepositories.Cs2002.LogService>();

            // 화면
            services.AddSingleton<IRouter, Router.Router>();
            services.AddSingleton<IHsController, HsController>();

            // The returned provider owns every singleton it creates, and it disposes the
            // disposable ones when the provider itself is disposed.
            return services.BuildServiceProvider();
        }
    }
}
