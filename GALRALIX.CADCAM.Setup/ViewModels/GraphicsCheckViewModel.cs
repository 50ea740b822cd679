/*
 * Shows the result of a graphics check, using the GPU name and driver version read through a WMI
 * query on Win32_VideoController. The constructor reads the GPU data first, then picks the intro
 * text from the shared model's GpuValidated and GpuDriverValidated flags. The hyperlink command
 * opens UrlText, and Next moves to the progress page on a reinstall or to the destination page
 * otherwise.
 */
using GALRALIX.CADCAM.Setup.Models;
using GALRALIX.CADCAM.Setup.Resources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Diagnostics;
using System.Management;
using System.Windows;
using System.Windows.Input;

namespace GALRALIX.CADCAM.Setup.ViewModels
{
    class GraphicsCheckViewModel : ViewModelBase, IPageViewModel
    {

        #region Members
        private BootstrapperApplicationModel baModel { get; set; }
        
        private ICommand hyperlinkCommand;
        private ICommand nextCommand;
        private string infoTextStart;
        /// <summary>
        /// Filled by getGpuInfo; both stay empty when the query returns no adapters.
        /// </summary>
        private string gpuName { get; set; } = string.Empty;
        private string gpuDriverVersion { get; set; } = string.Empty;
        private string infoTextEnd = CustomBaRes.GRAPHICS_CHECK_VM_END_INFOTEXT;
        private string urlText = CustomBaRes.GRAPHICS_CHECK_VM_URLTEXT;
        private string labelContent = CustomBaRes.GRAPHICS_CHECK_VM_LABEL;
        
    	private string stepText = CustomBaRes.GRAPHICS_CHECK_VM_STEPTEXT;
        private string nextLabelContent = CustomBaRes.NEXT_TEXT;
        /// <summary>
        /// Never assigned in this class, so it keeps the enum default Visibility.Visible.
        /// </summary>
        private Visibility nextVisibility;
        private bool nextIsEnabled = true;
        #endregion
        #region Constructor
        /// <summary>
        /// GPU data must be read before the text is built. If both checks failed, the driver
        /// message wins because it is assigned last. If both passed, InfoTextStart stays null.
        /// </summary>
        public GraphicsCheckViewModel()
        {
            this.baModel = ServiceLocator.Current.GetInstance<BootstrapperApplicationModel>();

            getGpuInfo();
            if (!this.baModel.GpuValidated)
            {
                InfoTextStart = String.Format(CustomBaRes.GRAPHICS_CHECK_VM_HARDWARE_INFOTEXT, gpuName);
            }
            if (!this.baModel.GpuDriverValidated)
            {
                // The driver format receives the adapter name and driver version as arguments 0
                // and 1.
                InfoTextStart = String.Format(CustomBaRes.GRAPHICS_CHECK_VM_DRIVER_INFOTEXT, gpuName, gpuDriverVersion);
            }
        }
        #endregion
        #region Properties, Commands
        public ICommand HyperlinkCommand
        {
            get
            {
                if (this.hyperlinkCommand == null)
                {
                    this.hyperlinkCommand = new RelayCommand(this.openDriverPage);
                }
                return this.hyperlinkCommand;
            }
        }
        public ICommand NextCommand
        {
            get
            {
                if (this.nextCommand == null)
                {
                    this.nextCommand = new RelayCommand(this.nextPage);
                }
                return this.nextCommand;
            }
        }

        public string Name => "GraphicsCheckVM";
       
        public string InfoTextStart
        {
            get
            {
                return infoTextStart;
            }
            set
            {
                if (infoTextStart != value)
                {
                    infoTextStart = value;
                    RaisePropertyChanged("InfoTextStart");
                }
            }
        }
        public string InfoTextEnd
        {
            get
            {
                return infoTextEnd;
            }
            set
            {
                if (infoTextEnd != value)
                {
                    infoTextEnd = value;
                    RaisePropertyChanged("InfoTextEnd");
                }
            }
        }
        public string UrlText
        {
            get
            {
                return urlText;
            }
            set
            {
                if (urlText != value)
                {
                    urlText = value;
                    RaisePropertyChanged("UrlText");
                }
            }
        }
        public string LabelContent
        {
            get
            {
                return labelContent;
            }
            set
            {
                if (labelContent != value)
                {
                    labelContent = value;
                    RaisePropertyChanged("LabelContent");
                }
            }
        }
        public string StepText
        {
            get
            {
                return stepText;
            }
            set
            {
                if (stepText != value)
                {
                    stepText = value;
                    RaisePropertyChanged("StepText");
                }
            }
        }
        public string NextLabelContent
        {
            get
            {
                return nextLabelContent;
            }
            set
            {
                if (nextLabelContent != value)
                {
                    nextLabelContent = value;
                    RaisePropertyChanged("NextLabelContent");
                }
            }
        }
        public Visibility NextVisibility
        {
            get
            {
                return nextVisibility;
            }
            private set
            {
                if (nextVisibility != value)
                {
                    nextVisibility = value;
                    RaisePropertyChanged("NextVisibility");
                }
            }
        }
        public bool NextIsEnabled
        {
            get
            {
                return nextIsEnabled;
            }
            private set
            {
                if (nextIsEnabled != value)
                {
                    nextIsEnabled = value;
                    RaisePropertyChanged("NextIsEnabled");
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Every adapter overwrites the previous values, so with several adapters only the last one
        /// enumerated is shown. A null WMI value casts to a null string, which String.Format later
        /// renders as empty text.
        /// </summary>
        private void getGpuInfo()
        {
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT name, driverVersion FROM Win32_VideoController"))
            using (ManagementObjectCollection adapters = mos.Get())
            {
                foreach (ManagementObject mo in adapters)
                {
                    gpuName = (string)mo["name"];
                    gpuDriverVersion = (string)mo["driverVersion"];
                    // Each adapter object is released as soon as its two values are copied.
                    mo.Dispose();
                }
            }
        }
        /// <summary>
        /// An empty UrlText does nothing. Otherwise new Uri throws UriFormatException for text that
        /// is not an absolute URI, and the normalised AbsoluteUri is passed to Process.Start.
        /// </summary>
        private void openDriverPage()
        {
            if (String.IsNullOrEmpty(UrlText))
            {
                return;
            }
            Uri uri = new Uri(UrlText);
            Process.Start(new ProcessStartInfo(uri.AbsoluteUri));
        }
        /// <summary>
        /// A reinstall skips the destination page and goes straight to progress. Otherwise the
        /// destination page is built next, and its constructor reads the model's InstallPath.
        /// </summary>
        private void nextPage()
        {
            if (this.baModel.IsReinstall)
            {
                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ProgressViewModel(), "nextPage"));
            }
            else
            {
                Messenger.Default.Send(new NotificationMessage<ViewModelBase>(new ApplicationDestinationViewModel(), "nextPage"));
            }
        }

        #endregion
    }
}
