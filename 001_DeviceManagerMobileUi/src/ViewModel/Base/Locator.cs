/*
 * Wraps an Autofac container that maps service interfaces to their implementations and lists every
 * view model type the app can resolve. The shared Instance registers everything when it is
 * created, and more types can be added with the Register overloads. Build must then run once
 * before any Resolve, since the container field stays null until then. With Autofac's default
 * lifetime, each Resolve creates a new instance rather than sharing one.
 */
using Autofac;
using DeviceManagerMobileUi.Service.Bluetooth;
using DeviceManagerMobileUi.Service.Dialog;
using DeviceManagerMobileUi.Service.Navigation;
using DeviceManagerMobileUi.Service.Preference;
using DeviceManagerMobileUi.ViewModel.Bluetooth;
using DeviceManagerMobileUi.ViewModel.Bluetooth.Popup;
using DeviceManagerMobileUi.ViewModel.Custom;
using DeviceManagerMobileUi.ViewModel.Documentations;
using DeviceManagerMobileUi.ViewModel.Nfc;
using DeviceManagerMobileUi.ViewModel.Preference;
using System;

namespace DeviceManagerMobileUi.ViewModel.Base
{
    public class Locator
    {
        public Locator()
        {
            // Registrations only go into the builder here; nothing can be resolved until Build.
            containerBuilder = new ContainerBuilder();

            //Register Service
            containerBuilder.RegisterType<DialogService>().As<IDialogService>();
            containerBuilder.RegisterType<NavigationService>().As<INavigationService>();
            containerBuilder.RegisterType<BluetoothService>().As<IBluetoothService>();
            containerBuilder.RegisterType<PreferenceService>().As<IPreferenceService>();

            //Register ViewModel
            containerBuilder.RegisterType<MainViewModel>();
            // View models are registered as their own type with no interface, so they are resolved
            // by concrete class, for example Resolve<MainViewModel>().
            containerBuilder.RegisterType<NfcConfigViewModel>();
            containerBuilder.RegisterType<BluetoothPageViewModel>();
            containerBuilder.RegisterType<NfcLoadingViewModel>();
            containerBuilder.RegisterType<NfcFailViewModel>();
            containerBuilder.RegisterType<NfcLoadingWriteViewModel>();
            containerBuilder.RegisterType<NfcApproachTagViewModel>();
            containerBuilder.RegisterType<SensorConfigViewModel>();
            containerBuilder.RegisterType<AboutViewModel>();
            containerBuilder.RegisterType<TargetTempViewModel>();
            containerBuilder.RegisterType<ExpoPolyViewModel>();
            containerBuilder.RegisterType<HelpViewModel>();
            containerBuilder.RegisterType<NfcWarningViewModel>();
            containerBuilder.RegisterType<BleWarningViewModel>();
            containerBuilder.RegisterType<NfcIncompatibleTagViewModel>();
            containerBuilder.RegisterType<DataloggerPageViewModel>();
            containerBuilder.RegisterType<BleLoadingViewModel>();
            containerBuilder.RegisterType<BlePwdDataloggerViewModel>();
            containerBuilder.RegisterType<BleFailViewModel>();
            containerBuilder.RegisterType<BleSucessCmdViewModel>();
            containerBuilder.RegisterType<DataloggerReportCalibViewModel>();
            containerBuilder.RegisterType<TabsDataloggerViewModel>();
            containerBuilder.RegisterType<TabsSecurityViewModel>();
            containerBuilder.RegisterType<NfcRawJsonViewModel>();
            containerBuilder.RegisterType<DataloggerStartViewModel>();
            containerBuilder.RegisterType<DataloggerReportViewModel>();
            containerBuilder.RegisterType<DataloggerAloneViewModel>();
            containerBuilder.RegisterType<ExportLoadingViewModel>();
            containerBuilder.RegisterType<FileListViewModel>();
            containerBuilder.RegisterType<ViewFileViewModel>();
            containerBuilder.RegisterType<DocumentationMainViewModel>();
            containerBuilder.RegisterType<MenuBurgerViewModel>();
            containerBuilder.RegisterType<PreferenceViewModel>();
        }

        /// <summary>
        /// Throws NullReferenceException if called before Build, and Autofac throws if T was never
        /// registered.
        /// </summary>
        public T Resolve<T>()
        {
            return container.Resolve<T>();
        }

        public object Resolve(Type type)
        {
            return container.Resolve(type);
        }

        /// <summary>
        /// Adds a mapping to the builder; it affects resolution only if called before Build.
        /// </summary>
        public void Register<TInterface, TImplementation>() where TImplementation : TInterface
        {
            containerBuilder.RegisterType<TImplementation>().As<TInterface>();
        }

        public void Register<T>() where T : class
        {
            containerBuilder.RegisterType<T>();
        }

        /// <summary>
        /// Creates the container from all registrations made so far; registrations added afterwards
        /// are not part of it.
        /// </summary>
        public void Build()
        {
            container = containerBuilder.Build();
        }

        /// <summary>
        /// Created eagerly with the constructor's registrations in place, but still unbuilt.
        /// </summary>
        public static Locator Instance { get; } = new Locator();

        IContainer container;

        /// <summary>
        /// Collects registrations until Build turns them into the container.
        /// </summary>
        ContainerBuilder containerBuilder;
    }
}
