/*
 * Shows a test setup container in a tabbed WinForms control. SetContainer accepts an ITstCont only
 * when its GetContainer result is a TestSetupContainer. It stores both objects, then showContainer
 * copies the stored settings into the checkboxes, combo boxes and numeric fields. Along the way it
 * gives the container default pre-adjustment settings if it has none, and fills the register grid
 * from a web service queried with the stored meter size.
 */
using CordonelPreadjustmentUi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.Logic.ProductionOrderCore;
using OrderData = Jaltelio.Common.Logic.ProductionOrderCore.OrderData;
using Jaltelio.Common.Logic.SoftwareAccessHelper;
using Jaltelio.Common.Utils.Logging;
using PelmeZa.DataPackage;
using PelmeZa.Enums;

namespace PelmeZa
{
    public partial class TestSettingEditor : UserControl
    {
        public TestSettingEditor()
        {
            InitializeComponent();
        }
        #region mybase

        private void TestSettingEditor_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Returns the ITstCont passed to the last accepted SetContainer call, or null if no call
        /// has been accepted yet.
        /// </summary>
        public ITstCont getMainSettingContainer()
        {
            return mainTstCont;
        }

        /// <summary>
        /// A container of any other type is ignored: neither field changes and the controls keep
        /// whatever they showed before.
        /// </summary>
        public void SetContainer(ITstCont tstCont)
        {
            TestSetupContainer container = tstCont.GetContainer() as TestSetupContainer;
            if (container != null)
            {
                mainSettingContainer = container;
                mainTstCont = tstCont;
                showContainer();
            }
        }

        /// <summary>
        /// Needs mainSettingContainer set, which SetContainer guarantees before calling it. Each
        /// NumericUpDown.Value assignment throws ArgumentOutOfRangeException when the stored value
        /// lies outside that control's designer Minimum and Maximum. For example, a
        /// DelayInSBeforStart of 0 fails against the range 1 to 200.
        /// </summary>
        private void showContainer()
        {
            //Main

            cbProductionMode.Checked = mainSettingContainer.ProductionMode;
            cbMainAllChanelsRequired.Checked = mainSettingContainer.AllChanelsRequired;
            cbMainWatingForDecision.Checked = mainSettingContainer.WatingForDecision;
            lblTestRunNr.Text = mainSettingContainer.TestRunNumber.ToString();
            nudMainDelayInSBeforStart.Value = mainSettingContainer.DelayInSBeforStart;

            // Both combo boxes are cleared before refilling, so repeated calls add no duplicate
            // items. The enum values themselves are the items, so assigning the stored value to
            // SelectedItem picks the matching entry.
            cbMetersize.Items.Clear();
            foreach (OrderData.MeterSize c in Enum.GetValues(typeof(OrderData.MeterSize)))
                cbMetersize.Items.Add(c);
            OrderData.MeterSize metersize = mainSettingContainer.MeterSize;
            cbMetersize.SelectedItem = metersize;
            cbTempSource.Items.Clear();
            foreach (TempSouceType c in Enum.GetValues(typeof(TempSouceType)))
                cbTempSource.Items.Add(c);
            TempSouceType tempSouce = mainSettingContainer.TempSouce;
            cbTempSource.SelectedItem = tempSouce;
            //Preadjustment

            // Defaults only for a container that holds no pre-adjustment settings of its own.
            if (mainSettingContainer.PreAdjustmentSettingsContainer == null)
                mainSettingContainer.PreAdjustmentSettingsContainer = new PreAdjustmentSettingsContainer(3, null, "de-DE", null, OrderData.MeterSize.LND_2_5, 35d, 15d, 1d, 6, 0.5, true, true, 12, 32, 7, 5, 35, 6, true, 650, 200, 300, 60, 9000, 2, 3, 10);

            // The meter size enters the query as its hash code. The reply string is awaited here
            // before the grid is filled, with the timeout argument bounding the wait.
            var requestUrlPreAdjustmentJusttage = $"{ServiceUrls.GenesisFinalCheckServiceUrl()}GetMetersizeProgrammingData?MeterSize={metersize.GetHashCode()}";
            var tmpPreAdjustmentJusttage = LocalWebRequest.GetRequest(
                requestUrlPreAdjustmentJusttage, timeout: 2000, customHeader: null, false);
            // The service reply is read as register name to unsigned value pairs, one grid row
            // each; the rows of an earlier call are cleared first.
            var settingsJusttage = JsonConvert.DeserializeObject<Dictionary<string, uint>>(tmpPreAdjustmentJusttage);
            dataGridView2.Rows.Clear();
            foreach (KeyValuePair<string, uint> setting in settingsJusttage)
            {
                dataGridView2.Rows.Add(setting.Key, setting.Value);
            }

            // These read the pre-adjustment container, which the null check above has already
            // replaced with defaults if it was missing, so it is never null at this point.
            nUD_Settings_AmplitudeActivityCheckInterval.Value = mainSettingContainer.PreAdjustmentSettingsContainer.AmpTestActivityCheckInverval;
            nUD_PercentageStop.Value = mainSettingContainer.PreAdjustmentSettingsContainer.AmpTestPercentageStop;
            nUD_PercentageStart.Value = mainSettingContainer.PreAdjustmentSettingsContainer.AmpTestPercentageStart;
            nUD_Settings_AmplitudeTestMinDistance.Value = mainSettingContainer.PreAdjustmentSettingsContainer.AmpTestAmpTestDistance;
            nUD_Settings_AmplitudeTestLowerLimit.Value = mainSettingContainer.PreAdjustmentSettingsContainer.OffsetTestLowerVoltageLimitMV;
            nUD_Settings_AmplitudeTestUpperLimit.Value = mainSettingContainer.PreAdjustmentSettingsContainer.AmplitudeTestUpperLimit;
            nUD_Settings_Samplerate.Value = mainSettingContainer.PreAdjustmentSettingsContainer.Samplerate;
            nUD_Settings_Preparation_StabiTime.Value = mainSettingContainer.PreAdjustmentSettingsContainer.PreparationStabiTime;
            nUD_Settings_ZeroflowOffsetTestActivityCheckInterval.Value = mainSettingContainer.PreAdjustmentSettingsContainer.ZeroflowOffsetTestActivityCheckInterval;
            nUD_Settings_ZeroflowOffsetTestNumberOfLines.Value = mainSettingContainer.PreAdjustmentSettingsContainer.ZeroflowOffsetTestNumberOfLines;
            nUD_Settings_ZeroflowOffsetTestSettlingTime.Value = mainSettingContainer.PreAdjustmentSettingsContainer.ZeroflowOffsetTestSettlingTime;
            nUD_Settings_ZeroflowOffsetTestOffsetLimit.Value = mainSettingContainer.PreAdjustmentSettingsContainer.ZeroflowOffsetTestOffsetLimit;
            nUD_Settings_ZeroflowOffsetTestLowerLimit.Value = mainSettingContainer.PreAdjustmentSettingsContainer.ZeroflowOffsetTestLowerLimit;
            nUD_Settings_ZeroflowOffsetTestUpperLimit.Value = mainSettingContainer.PreAdjustmentSettingsContainer.ZeroflowOffsetTestUpperLimit;
            nUD_SettingsTempMonitorDeviation.Value = mainSettingContainer.PreAdjustmentSettingsContainer.TempMonitorDeviation;
            nUD_SettingsTempMonitorLowerValue.Value = mainSettingContainer.PreAdjustmentSettingsContainer.TempMonitorLowerValue;
            nUD_SettingsTempMonitorUpperValue.Value = mainSettingContainer.PreAdjustmentSettingsContainer.TempMonitorUpperValue;

            #endregion mybase
        }
        #region Mainsettings

        /// <summary>
        /// Set by SetContainer in the shown code. showContainer reads it and its
        /// PreAdjustmentSettingsContainer without checking it for null.
        /// </summary>
        public DataPackage.TestSetupContainer mainSettingContainer { get; set; }

        /// <summary>
        /// Kept alongside the cast container so that getMainSettingContainer can hand back the
        /// original wrapper rather than the TestSetupContainer.
        /// </summary>
        private ITstCont mainTstCont;

        #endregion Mainsettings

        #region PreadjustmentSettings
        public CordonelPreadjustmentUi.PreAdjustmentSettingsContainer preAdjustmentSettings { get; set; }
        #endregion PreadjustmentSettings

    }
}
