/*
 * Lets a COM client build a TestSetupContainer step by step. The constructor or Init creates a
 * fresh container, each Set method writes one value into it, and GetContainer hands out that same
 * object. Every setter first calls HanldWrongInput, which recreates the container if the field is
 * null. Per-slot settings go through HanldWrongInputMeters, which also allocates the 13-entry
 * settings array and rejects slots outside 1 to 13. The container-level getters fall back to fixed
 * defaults when there is no container, and the per-slot getters read index Slot-1 and return a
 * default for a slot that was never set.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Logic.ProductionOrderCore.OrderData;
using PelmeZa.DataPackage;
using PelmeZa.Enums;

namespace PelmeZa
{
    [
 ComVisible(true),
 ClassInterface(ClassInterfaceType.None),
 Guid("870BA78D-F176-4125-9125-F3FD3A496423")]
 [ComSourceInterfaces(typeof(ITstCont))]
 public class TstContHlp:ITstCont

    {

        /// <summary>
        /// This is the single container this helper edits; Init replaces it, so references handed
        /// out earlier by GetContainer keep the old object.
        /// </summary>
        TestSetupContainer testSetup;
        public   TstContHlp()
        {
            Init();
        }


        /// <summary>
        /// This discards all earlier settings, including per-slot ones, because meterTestSettings
        /// starts null in a new container.
        /// </summary>
        public void Init()
        {
            testSetup = new TestSetupContainer();
        }


        /// <summary>
        /// Returns the live object rather than a copy, so later Set calls are visible to whoever
        /// holds it; it is typed object for COM.
        /// </summary>
        public object GetContainer()
        {
            return testSetup;
        }

        public bool GetAllChanelsRequired()
        {
            if (testSetup == null)
            {
                return false;
            }

            return testSetup.AllChanelsRequired;
        }

        public void SetTestRun(int v)
        {
            HanldWrongInput();
            testSetup.TestRunNumber = v;
        }

        public int GetDelayInSBeforStart()
        {
            if (testSetup == null)
            {
                return 0;
            }

            return testSetup.DelayInSBeforStart;
        }

        /// <summary>
        /// Turns the stored MeterSize back into its integer form with ConvertToOrder, passing false
        /// as the second argument; SetMetersize uses ConvertToMeter for the reverse direction.
        /// </summary>
        public int GetMetersize()
        {
            if (testSetup == null)
            {
                return 0;
            }


            return MeterSizeConverter.ConvertToOrder(testSetup.MeterSize, false);
        }

        /// <summary>
        /// Without a container this falls back to true, unlike the boolean getters here, which fall
        /// back to false.
        /// </summary>
        public bool GetProductionMode()
        {
            if (testSetup == null)
            {
                return true;
            }


            return testSetup.ProductionMode;
        }



        /// <summary>
        /// Without a container this returns false, although a new container starts with true.
        /// </summary>
        public bool GetWatingForDecision()
        {
            if (testSetup == null)
            {
                return false;
            }


            return testSetup.WatingForDecision;
        }

        /// <summary>
        /// Each temperature getter compares against one TempSouceType value, so exactly one of the
        /// three returns true for a given container; a new container holds ManualInput, the enum
        /// default.
        /// </summary>
        public bool GetTempSouceFlansch()
        {
            if (testSetup == null)
            {
                return false;
            }

            return testSetup.TempSouce == TempSouceType.TempFlansh;
        }



        public bool GetTempSouceSPS()
        {
            if (testSetup == null)
            {
                return false;
            }

            return testSetup.TempSouce == TempSouceType.PtOverSps;
        }


        public bool GetTempSouceManually()
        {
            if (testSetup == null)
            {
                return false;
            }

            return testSetup.TempSouce == TempSouceType.ManualInput;
        }



        public void SetAllChanelsRequired(bool v)
        {
            HanldWrongInput();
            testSetup.AllChanelsRequired = v;
        }

        public void SetDelayInSBeforStart(int v)
        {
            HanldWrongInput();
            testSetup.DelayInSBeforStart = v;
        }

        public void SetMetersize(int v)
        {
            HanldWrongInput();
            testSetup.MeterSize = MeterSizeConverter.ConvertToMeter(v);
        }

        public void SetProductionMode(bool v)
        {
            HanldWrongInput();
            testSetup.ProductionMode = v;
        }



        public void SetWatingForDecision(bool v)
        {
            HanldWrongInput();
            testSetup.WatingForDecision = v;
        }

        /// <summary>
        /// The three temperature setters overwrite the same field, so the last call wins.
        /// </summary>
        public void SetTempSouceFlansch()
        {
            HanldWrongInput();
            testSetup.TempSouce = TempSouceType.TempFlansh;
        }

        public void SetTempSouceManually()
        {
            HanldWrongInput();
            testSetup.TempSouce = TempSouceType.ManualInput;
        }

        public void SetTempSouceSPS()
        {
            HanldWrongInput();
            testSetup.TempSouce = TempSouceType.PtOverSps;

        }

        /// <summary>
        /// Slot is 1-based: slot 1 goes to index 0 and slot 13 to index 12. The entry is created
        /// once and then overwritten field by field, so repeated calls for the same slot update it
        /// in place.
        /// </summary>
        public void SetMeterTestSettings(int Slot, string SerialNr, bool FlowAdjustment, double FlowAdjustmentTarget, bool PreAdjustment, bool FlowTesting, bool MagFlux, bool Cordonel, bool eRegister, bool ReversFlow)
        {
            HanldWrongInputMeters(Slot);

            if (testSetup.meterTestSettings[Slot-1] == null)
            {
                testSetup.meterTestSettings[Slot-1] = new MeterTestSettings();
            }

            testSetup.meterTestSettings[Slot-1].Slot = Slot;
            testSetup.meterTestSettings[Slot-1].SerialNr = SerialNr;
            testSetup.meterTestSettings[Slot-1].FlowAdjustment = FlowAdjustment;
            // The double target is stored as a decimal, and GetFlowAdjustmentTarget converts it
            // back; for example, 0.35 is stored as 0.35m.
            testSetup.meterTestSettings[Slot-1].FlowAdjustmentTarget = Convert.ToDecimal(FlowAdjustmentTarget);
            testSetup.meterTestSettings[Slot-1].PreAdjustment = PreAdjustment;
            testSetup.meterTestSettings[Slot-1].FlowTesting = FlowTesting;


            // The type flags are checked in the order MagFlux, Cordonel, eRegister, so when
            // several are true the last true one wins; MagFlux with eRegister gives eRegister. If
            // none is true, the type keeps its earlier value, or the enum default for a new entry.
            if (MagFlux)
            {
                testSetup.meterTestSettings[Slot-1].meterType = MeterTypes.MagFlux;
            }
            if (Cordonel)
            {
                testSetup.meterTestSettings[Slot-1].meterType = MeterTypes.Cordonel;
            }
            if (eRegister)
            {
                testSetup.meterTestSettings[Slot-1].meterType = MeterTypes.eRegister;
            }

            // Forward is written on every call before ReversFlow is applied, so a slot that was
            // earlier set to reverse returns to forward when ReversFlow is false.
            testSetup.meterTestSettings[Slot-1].FlowTestingOnlyForward = true;
            testSetup.meterTestSettings[Slot-1].FlowTestingOnlyRevers = false;

            if (ReversFlow)
            {
                testSetup.meterTestSettings[Slot-1].FlowTestingOnlyForward = false;
                testSetup.meterTestSettings[Slot-1].FlowTestingOnlyRevers = true;
            }

        }


        /// <summary>
        /// A slot that was never set reads as false.
        /// </summary>
        public bool GetPreAdjustment(int Slot)
        {
            if (testSetup.meterTestSettings[Slot-1] == null)
            {
                return false;
            }

            return testSetup.meterTestSettings[Slot-1].PreAdjustment;

        }


        public bool GetFlowAdjustment(int Slot)
        {
            if (testSetup.meterTestSettings[Slot - 1] == null)
            {
                return false;
            }

            return testSetup.meterTestSettings[Slot-1].FlowAdjustment;

        }

        /// <summary>
        /// A slot that was never set reads as a target of 0.
        /// </summary>
        public double GetFlowAdjustmentTarget(int Slot)
        {
            if (testSetup.meterTestSettings[Slot - 1] == null)
            {
                return 0;
            }

            return Convert.ToDouble(testSetup.meterTestSettings[Slot-1].FlowAdjustmentTarget);
        }



        /// <summary>
        /// A slot that was never set reads as true here, unlike the other per-slot boolean getters,
        /// which return false.
        /// </summary>
        public bool GetFlowTesting(int Slot)
        {
            if (testSetup.meterTestSettings[Slot - 1] == null)
            {
                return true;
            }

            return testSetup.meterTestSettings[Slot-1].FlowTesting;
        }


        /// <summary>
        /// A slot that was never set gives an empty string.
        /// </summary>
        public string GetMeterSerialNr(int Slot)
        {
            if (testSetup.meterTestSettings[Slot - 1] == null)
            {
                return "";
            }
            return testSetup.meterTestSettings[Slot-1].SerialNr;
        }

        /// <summary>
        /// After the null checks, this reports whether any set slot has flow adjustment; an array
        /// whose entries are all null gives false.
        /// </summary>
        public bool GetAnyMeterFlowAdjustment()
        {

            if (testSetup == null)
            {
                return false;

            }

            if (testSetup.meterTestSettings == null)
            {
                return false;
            }


            return testSetup.meterTestSettings.Any(x => x != null && x.FlowAdjustment);

        }


        /// <summary>
        /// This follows the same pattern for FlowTesting; here unset slots count as not testing,
        /// although GetFlowTesting reports them as true.
        /// </summary>
        public bool GetAnyMeterFlowTesting()
        {

            if (testSetup == null)
            {
                return false;

            }

            if (testSetup.meterTestSettings == null)
            {
                return false;
            }


            return testSetup.meterTestSettings.Any(x => x != null && x.FlowTesting);

        }


        public bool GetAnyMeterPreAdjustment()
        {

            if (testSetup == null)
            {
                return false;

            }

            if (testSetup.meterTestSettings == null)
            {
                return false;
            }


            return testSetup.meterTestSettings.Any(x => x != null && x.PreAdjustment);

        }



        /// <summary>
        /// Creates a container only when the field is null, so existing settings are kept.
        /// </summary>
        void HanldWrongInput()
        {
            if (testSetup == null)
            {
                testSetup = new TestSetupContainer();
            }
        }

        /// <summary>
        /// The array gets 13 entries, one for each slot the range check allows.
        /// </summary>
        void HanldWrongInputMeters(int Slot)
        {
            HanldWrongInput();

            if (testSetup.meterTestSettings == null)
            {
                testSetup.meterTestSettings = new MeterTestSettings[13];
            }

            // The range check runs after the array is allocated, so a rejected slot such as 0 or
            // 14 still leaves the array in place, but no entry is touched.
            if (Slot <= 0 || Slot > 13)
            {
                throw new Exception("Ungültiger Einbauplatz");
            }

        }


    }
}
