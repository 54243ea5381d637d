using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Windows.Forms;

using Microsoft.Win32;

using mshtml;

using SHDocVw;

using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.NativeMethods;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
    using System.Diagnostics;

    using ZENMEREX.NCapture.IE.Extension.Properties;

    #pragma warning disable 649, 0169, 0414

    /// <summary>
    /// Plugin manager to allow IE plug-in generation.
    /// </summary>
    [Guid("B9C5D5A9-2B89-427D-BB30-32F567EAA60D"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(IExtensionManager)),
    ProgId("ZENMEREX.NCapture.IE.Extension")]
    [ComVisible(true)]
    public class ExtensionManager : IObjectWithSite, IOleCommandTarget, IExtensionManager, IWebDataControllerFactory
    {
        #region constants

        /// <summary>
        /// The broker elevation policy GUID.
        /// </summary>
        private const string NCAPTURE_BROKER_ELEVATION_POLICY_GUID = "D166D7FA-9537-4012-A9FD-4A1FB359F2F8";

        /// <summary>
        /// The elevation policy registry path.
        /// </summary>
        private const string IE_ELEVATION_POLICY_REGISTRY_PATH = @"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy";

        /// <summary>
        /// The extensions registry path.
        /// </summary>
        private const string IE_EXTENSIONS_REGISTRY_PATH = @"Software\Microsoft\Internet Explorer\Extensions";

        /// <summary>
        /// The context menu registry path.
        /// </summary>
        private const string IE_CONTEXT_MENU_REGISTRY_PATH = @"Software\Microsoft\Internet Explorer\MenuExt";

        /// <summary>
        /// The NCapture IE extension ButtonText registry key.
        /// </summary>
        private const string IE_NCAPTURE_BUTTONTEXT_KEY = "ButtonText";

        /// <summary>
        /// The NCapture IE extension CLSID registry key.
        /// </summary>
        private const string IE_NCAPTURE_CLSID_KEY = "CLSID";

        /// <summary>
        /// The NCapture IE extension CLSID registry value.
        /// </summary>
        private const string IE_NCAPTURE_CLSID_VALUE = "{1FBA04EE-3024-11d2-8F1F-0000F87ABD16}";

        /// <summary>
        /// The NCapture IE extension ClsidExtension registry key.
        /// </summary>
        private const string IE_NCAPTURE_CLSIDEXTENSION_KEY = "ClsidExtension";

        /// <summary>
        /// The NCapture IE extension Default Visible registry key.
        /// </summary>
        private const string IE_NCAPTURE_DEFAULTVISIBLE_KEY = "Default Visible";

        /// <summary>
        /// The NCapture IE extension Default Visible registry value.
        /// </summary>
        private const string IE_NCAPTURE_DEFAULTVISIBLE_VALUE = "Yes";

        /// <summary>
        /// The NCapture IE extension MenuText registry key.
        /// </summary>
        private const string IE_NCAPTURE_MENUTEXT_KEY = "MenuText";

        /// <summary>
        /// The NCapture IE extension ToolTip registry key.
        /// </summary>
        private const string IE_NCAPTURE_TOOLTIP_KEY = "ToolTip";

        /// <summary>
        /// The NCapture IE extension Icon registry key.
        /// </summary>
        private const string IE_NCAPTURE_ICON_KEY = "Icon";

        /// <summary>
        /// The NCapture IE extension HotIcon registry key.
        /// </summary>
        private const string IE_NCAPTURE_HOTICON_KEY = "HotIcon";

        /// <summary>
        /// The NCapture IE extension IE_NCAPTURE_RESOURCES_ICON registry key.
        /// </summary>
        private const string IE_NCAPTURE_RESOURCES_ICON = @"ZENMEREX.NCapture.IE.Resources.dll,102";

        /// <summary>
        /// The NCapture IE extension IE_NCAPTURE_RESOURCES_SCRIPT registry key.
        /// </summary>
        private const string IE_NCAPTURE_RESOURCES_SCRIPT = @"ZENMEREX.NCapture.IE.Resources.dll/101";

        /// <summary>
        /// The debug output prefix.
        /// </summary>
        private const string IE_NCAPTURE_DEBUG_PREFIX = "*** Debug *** ";

        /// <summary>
        /// The commandbar key path.
        /// </summary>
        private const string COMMANDBAR_KEY_PATH = @"Software\Microsoft\Internet Explorer\CommandBar";

        /// <summary>
        /// The commandbar key path.
        /// </summary>
        private const string COMMANDBAR_KEY_PATH_IE9 = @"Software\Microsoft\Internet Explorer\MINIE";

        /// <summary>
        /// The commandbar width to register.
        /// </summary>
        private const int COMMANDBAR_WIDTH = 512;

        /// <summary>
        /// The service identifier of the Internet Explorer browser.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Ported from shdocvw module and must not be altered.")]
        private static readonly Guid INTERNET_EXPLORER_GUID = new Guid("0002DF05-0000-0000-C000-000000000046");

        /// <summary>
        /// The key to indicate a request for IUnknown.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Ported from shdocvw module and must not be altered.")]
        private static readonly Guid IUNKNOWN_INTERFACE_GUID = new Guid("00000000-0000-0000-C000-000000000046");

        #endregion constants

        #region fields

        /// <summary>
        /// Single instance of webdata controller retained for lifetime of IExtensionManager.
        /// </summary>
        private readonly IWebDataControllerFactory myControllerFactory;

        /// <summary>
        /// Reference to Internet Explorer object.
        /// </summary>
        private InternetExplorer myBrowserInstance;

        /// <summary>
        /// Site object reference.
        /// </summary>
        private object mySite;

        /// <summary>
        /// Controller only permitted to instantiate one webdatacontroller object.
        /// </summary>
        private WebDataController mySingleWebDataController;
        #endregion fields

        #region constructors

        /// <summary>
        /// Initializes a new instance of the ExtensionManager class.
        /// </summary>
        public ExtensionManager()
        {
            // Shows a wait cursor while the object is created; no code in this class resets it.
            Cursor.Current = Cursors.WaitCursor;

            // The class acts as its own controller factory, so CreateController below also fills
            // mySingleWebDataController.
            this.myControllerFactory = this;

            AppDomain currentDomain = AppDomain.CurrentDomain;
            // COM creates the object through this parameterless constructor, so only this path
            // hooks the assembly resolver.
            currentDomain.AssemblyResolve += ResolveEventHander;
        }

        /// <summary>
        /// Initializes a new instance of the ExtensionManager class.
        /// </summary>
        /// <param name="aControllerFactory">The controller factory.</param>
        public ExtensionManager(IWebDataControllerFactory aControllerFactory)
        {
            // This constructor neither hooks the assembly resolver nor sets the wait cursor.
            this.myControllerFactory = aControllerFactory;
        }
        #endregion constructors

        #region properties

        /// <summary>
        /// Gets the browser context.
        /// </summary>
        private BrowserContext BrowserContext
        {
            get
            {
                // LocationURL must be an absolute URI, or the Uri constructor throws.
                Uri location = new Uri(this.myBrowserInstance.LocationURL);
                IResourceProvider resourceProvider = new ResourceProvider(this.myBrowserInstance);
                BrowserContext context = new BrowserContext(location, resourceProvider, this.myBrowserInstance);
                // A new context is built and serialised on every read, so each access is a fresh
                // snapshot of the page.
                context.SerialiseDom();

                return context;
            }
        }
        #endregion properties

        #region public methods

        /// <summary>
        /// Cleans the objects which have been passed when the plugin has been instantiated.
        /// </summary>
        private void CleanUpSite()
        {
            if (mySite != null)
            {
                // Releases the runtime callable wrappers so the browser's COM objects are not held
                // from one site to the next.
                Marshal.ReleaseComObject(mySite);
                mySite = null;
            }

            if (myBrowserInstance != null)
            {
               Marshal.ReleaseComObject(myBrowserInstance);
                myBrowserInstance = null;
            }
        }

        /// <summary>
        /// The query status.
        /// </summary>
        /// <param name="aPguidCmdGroup">
        /// The P guid cmd group.
        /// </param>
        /// <param name="aCCmds">
        /// The C cmds.
        /// </param>
        /// <param name="aPrgCmds">
        /// The P rg cmds.
        /// </param>
        /// <param name="aPCmdText">
        /// The P cmd text.
        /// </param>
        /// <returns>
        /// The query status.
        /// </returns>
        public int QueryStatus(IntPtr aPguidCmdGroup, uint aCCmds, ref OLECMD aPrgCmds, IntPtr aPCmdText)
        {
            // Returns S_OK without filling in any command state.
            return 0;
        }

        /// <summary>
        /// The exec.
        /// </summary>
        /// <param name="aBrowserWindow">
        /// The browser window.
        /// </param>
        /// <returns>
        /// The ret.
        /// </returns>
        public int Exec(object aBrowserWindow)
        {
            // Sets the site first so that myBrowserInstance exists before the capture runs.
            this.SetSite(aBrowserWindow);

            return this.Exec(IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// The exec.
        /// </summary>
        /// <param name="aPguidCmdGroup">
        /// The P guid cmd group.
        /// </param>
        /// <param name="aNCmdID">
        /// The N cmd id.
        /// </param>
        /// <param name="aNCmdexecopt">
        /// The N cmdexecopt.
        /// </param>
        /// <param name="aPvaIn">
        /// The P va in.
        /// </param>
        /// <param name="aPvaOut">
        /// The P va out.
        /// </param>
        /// <returns>
        /// The exec.
        /// </returns>
        public int Exec(IntPtr aPguidCmdGroup, uint aNCmdID, uint aNCmdexecopt, IntPtr aPvaIn, IntPtr aPvaOut)
        {
            // Reuses the controller kept from an earlier capture. With the default factory,
            // CreateController also stores the new controller in mySingleWebDataController.
            WebDataController controller = this.mySingleWebDataController ?? this.myControllerFactory.CreateController(); 

            // myBrowserInstance must be set. If SetSite got no InternetExplorer service, this line
            // throws.
            if (this.myBrowserInstance.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE)
            {
                controller.Execute(this.BrowserContext, this.myBrowserInstance);
            }
            else
            {
                // When the page has not finished loading, the capture runs only if the user
                // agrees; No is the default button.
                if (MessageBox.Show(
                    Resources.Collector_LoadWaitMessage,
                    Resources.ErrorDlgTitle,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    controller.Execute(this.BrowserContext, this.myBrowserInstance);
                }
            }

            // remove controller reference if the capture is complete
            if (this.mySingleWebDataController != null && this.mySingleWebDataController.IsWebControllerActive() == false)
            {
                this.mySingleWebDataController = null;
            }

            return 0;
        }

        /// <summary>
        /// Sets the site.
        /// Object passed by IE when plugin is instantiated.
        /// </summary>
        /// <param name="aPUnkSite">
        /// The Site object.
        /// </param>
        /// <returns>
        /// The set site.
        /// </returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        public int SetSite(object aPUnkSite)
        {
            // Releases the previous site and browser before taking the new one; SetSite(null) just
            // clears them.
            this.CleanUpSite();
            this.mySite = aPUnkSite;

            // our site is (usually) an InternetExplorer serviceprovider. query it to find our container
            if (this.mySite != null)
            {
                // If the site does not implement IServiceProvider, serviceSink is null and the
                // general catch returns E_FAIL.
                NativeMethods.IServiceProvider serviceSink = this.mySite as NativeMethods.IServiceProvider;
                try
                {
                    object ppvObject;
                    Guid serviceGuid = INTERNET_EXPLORER_GUID;
                    Guid interfaceGuid = IUNKNOWN_INTERFACE_GUID;
                    serviceSink.QueryService(ref serviceGuid, ref interfaceGuid, out ppvObject);
                    // A service that is not an InternetExplorer throws InvalidCastException. That
                    // leaves myBrowserInstance null, yet the method still returns S_OK.
                    this.myBrowserInstance = (InternetExplorer)ppvObject;
                }
                catch (InvalidCastException)
                {
                    // don't support getting back a service for this site for this guiService
                }
                catch (COMException)
                {
                    return HResult.E_FAIL;
                }
                catch (Exception)
                {
                    return HResult.E_FAIL;
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets the site.
        /// </summary>
        /// <param name="aGuid">
        /// The GUID.
        /// </param>
        /// <param name="aPpvSite">
        /// The ppv site.
        /// </param>
        /// <returns>
        /// The get site.
        /// </returns>
        public int GetSite(ref Guid aGuid, out IntPtr aPpvSite)
        {
            if (this.mySite == null)
            {
                aPpvSite = IntPtr.Zero;
                return HResult.E_FAIL;
            }

            // The temporary IUnknown reference is released right after the query. aPpvSite keeps
            // its own reference from QueryInterface.
            IntPtr pUnknown = Marshal.GetIUnknownForObject(this.mySite);
            int hr = Marshal.QueryInterface(pUnknown, ref aGuid, out aPpvSite);
            Marshal.Release(pUnknown);

            return hr;
        }

        public WebDataController CreateController()
        {
            // Replaces any controller reference held from before.
            this.mySingleWebDataController = new WebDataController();

            return this.mySingleWebDataController;
        }


        /// <summary>
        /// Resolves .NET Assembly load event.
        /// </summary>
        /// <param name="aSender">Reference to the event sender.</param>
        /// <param name="anArgs">The resolve event arguments.</param>
        /// <returns>Assembly (WPF Toolkit) to fulfill Assembly load.</returns>
        private static Assembly ResolveEventHander(object aSender, ResolveEventArgs anArgs)
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            // Requests carry display names such as "WPFToolkit, Version=..., Culture=..."; only
            // the simple name before the first comma, here "WPFToolkit", is compared.
            int separatorIndex = anArgs.Name.IndexOf(",", StringComparison.Ordinal);
            string assemblyToResolve = separatorIndex >= 0 ? anArgs.Name.Substring(0, separatorIndex) : anArgs.Name;

            //Check is under resolution assembly is me, otherwise it will try to reload and throw stackoverflow exception
            //Remarks: code is not supposed to get here for this assembly anyway
            if (thisAssembly.FullName.StartsWith(assemblyToResolve))
            {
                return thisAssembly;
            }

            // Only WPFToolkit is resolved, from WPFToolkit.dll beside this assembly. Every other
            // name returns null, so the normal load failure follows.
            if (assemblyToResolve == "WPFToolkit")
            {
                string thisAssemblyPath = Path.GetDirectoryName(thisAssembly.Location);
                if (thisAssemblyPath != null)
                {
                    return Assembly.LoadFrom(Path.Combine(thisAssemblyPath, assemblyToResolve + ".dll"));
                }
            }

            return null;
        }

        #region registration
        /// <summary>
        /// Register as Internet Explorer extension.
        /// </summary>
        /// <param name="aType">Type of ExtensionManager.</param>
        [ComRegisterFunction]
        [DebuggerNonUserCode]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static void Register(Type aType)
        {
            // "B" gives the braced form, for example {B9C5D5A9-2B89-427D-BB30-32F567EAA60D}, which
            // becomes the key name.
            string guid = aType.GUID.ToString("B");
            RegistryKey extensionKey = Registry.LocalMachine.OpenSubKey(IE_EXTENSIONS_REGISTRY_PATH, true);
            if (extensionKey == null)
            {
                extensionKey = Registry.LocalMachine.CreateSubKey(IE_EXTENSIONS_REGISTRY_PATH);
            }

            RegistryKey subkey = extensionKey.OpenSubKey(guid, true);
            if (subkey == null)
            {
                subkey = extensionKey.CreateSubKey(guid);
            }

            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Register extension settings
            subkey.SetValue(IE_NCAPTURE_BUTTONTEXT_KEY, Resources.IE_Toolbar_ButtonText);
            // Icon and HotIcon share one value, built from this assembly's folder.
            subkey.SetValue(IE_NCAPTURE_ICON_KEY, Path.Combine(path, IE_NCAPTURE_RESOURCES_ICON));
            subkey.SetValue(IE_NCAPTURE_HOTICON_KEY, Path.Combine(path, IE_NCAPTURE_RESOURCES_ICON));
            subkey.SetValue(IE_NCAPTURE_MENUTEXT_KEY, Resources.IE_ToolsMenu_Text);
            subkey.SetValue(IE_NCAPTURE_TOOLTIP_KEY, Resources.IE_Toolbar_ButtonText);
            subkey.SetValue(IE_NCAPTURE_CLSID_KEY, IE_NCAPTURE_CLSID_VALUE);
            // ClsidExtension names this class, so Internet Explorer creates an ExtensionManager
            // when the button or menu item is used.
            subkey.SetValue(IE_NCAPTURE_CLSIDEXTENSION_KEY, guid);
            subkey.SetValue(IE_NCAPTURE_DEFAULTVISIBLE_KEY, IE_NCAPTURE_DEFAULTVISIBLE_VALUE);
            extensionKey.Close();
            subkey.Close();

            // Register menu text
            extensionKey = Registry.CurrentUser.CreateSubKey(IE_CONTEXT_MENU_REGISTRY_PATH);
            if (extensionKey != null)
            {
                // current user config
                var extNode = extensionKey.CreateSubKey(Resources.IE_Toolbar_ButtonText);
                extNode.SetValue(string.Empty, "res://" + Path.Combine(path, IE_NCAPTURE_RESOURCES_SCRIPT));
                extNode.SetValue("Contexts", 55, RegistryValueKind.DWord);
                extNode.Close();
            }

            // Register button and menu bar
            Version versionIe = new Version(
                (string)Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer").GetValue("Version"));

            // The Version read above happens outside this try, so a missing key or value still
            // fails registration.
            try
            {
                // version scheme change from IE9
                if (versionIe.Major < 9)
                {
                    // Before version 9, the command bar setting and its band width go under
                    // CommandBar; from version 9 on, they go under MINIE with no width.
                    extensionKey = Registry.CurrentUser.CreateSubKey(COMMANDBAR_KEY_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    extensionKey.SetValue("ToolBandWidth", COMMANDBAR_WIDTH, RegistryValueKind.DWord);
                }
                else
                {
                    extensionKey = Registry.CurrentUser.CreateSubKey(COMMANDBAR_KEY_PATH_IE9, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }

                // Written to whichever key was chosen above. Null-argument and access failures in
                // this block are ignored, so registration goes on to the elevation policy.
                extensionKey.SetValue("CommandBarEnabled", 1, RegistryValueKind.DWord);
            }
            catch (ArgumentNullException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            // Runs outside the try, so a failure while writing the policy still aborts
            // registration.
            WriteElevationPolicy(path);
        }

        /// <summary>
        /// Un-registers the extension manager.
        /// </summary>
        /// <param name="aType">Type of NCapture extension manager.</param>
        [ComUnregisterFunction]
        [DebuggerNonUserCode]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static void Unregister(Type aType)
        {
            // remove the IE extension entry
            string guid = aType.GUID.ToString("B");
            RegistryKey extensionKey = Registry.LocalMachine.OpenSubKey(IE_EXTENSIONS_REGISTRY_PATH, true);
            if (extensionKey != null)
            {
                // Passing false means a missing key is not treated as an error.
                extensionKey.DeleteSubKey(guid, false);
            }

            extensionKey = Registry.CurrentUser.OpenSubKey(IE_CONTEXT_MENU_REGISTRY_PATH, true);
            if (extensionKey != null)
            {
                // Opened read-only just to test that it exists before the recursive delete.
                var extNode = extensionKey.OpenSubKey(Resources.IE_Toolbar_ButtonText);
                if (extNode != null)
                {
                    extensionKey.DeleteSubKeyTree(Resources.IE_Toolbar_ButtonText);
                }
            }

            // Uses the same braced GUID form as WriteElevationPolicy, so this removes the key
            // written there.
            var brokerElevationGuid = new Guid(NCAPTURE_BROKER_ELEVATION_POLICY_GUID);
            string brokerElevationGuidString = brokerElevationGuid.ToString("B");

            //remove brokerExe elevation permission
            extensionKey = Registry.LocalMachine.OpenSubKey(IE_ELEVATION_POLICY_REGISTRY_PATH, true);
            if (extensionKey != null)
            {
                extensionKey.DeleteSubKey(brokerElevationGuidString, false);
                extensionKey.Close();
            }
        }
        
        /// <summary>
        /// Registers ZENMEREX.NCapture.IE.Utility.exe, expected in the extension folder, under the
        /// low-rights elevation policy key. That key must exist: OpenSubKey returns null otherwise,
        /// and CreateSubKey then throws.
        /// </summary>
        [DebuggerNonUserCode]
        private static void WriteElevationPolicy(string anExtensionAssemblyPath)
        {
            // open protected mode elevation policy key
            var brokerElevationGuid = new Guid(NCAPTURE_BROKER_ELEVATION_POLICY_GUID);
            string guid = brokerElevationGuid.ToString("B");

            RegistryKey extensionKey = Registry.LocalMachine.OpenSubKey(IE_ELEVATION_POLICY_REGISTRY_PATH, true);
            RegistryKey subkey = extensionKey.CreateSubKey(guid);

            // set broker policy on registry
            string brokerExePath = Path.Combine(anExtensionAssemblyPath, "ZENMEREX.NCapture.IE.Utility.exe");

            // AppName gets the file name and AppPath gets its folder, both split from the same
            // combined path.
            subkey.SetValue("AppName", Path.GetFileName(brokerExePath), RegistryValueKind.String);
            subkey.SetValue("AppPath", Path.GetDirectoryName(brokerExePath), RegistryValueKind.String);
            subkey.SetValue("Policy", 3, RegistryValueKind.DWord);

            extensionKey.Close();
        }
        #endregion
        #endregion public methods
    }
    #pragma warning restore 649, 0169, 0414
}
