/*
 * Gathers the setup of one test run: a wait flag, temperature source, meter size, start delay,
 * channel and production flags and run number, together with per-slot settings and results arrays
 * and a preadjustment settings container. TstContHlp creates the object, fills meterTestSettings
 * slot by slot and hands the same instance to other controls. ToString returns a Json.NET
 * serialization of the object.
 */
using System.Text;
using Newtonsoft.Json;
using PelmeZa.Enums;

namespace PelmeZa.DataPackage
{
    public class TestSetupContainer
    {

        /// <summary>
        /// Starts true, so a new container reports that it is waiting until SetWatingForDecision
        /// changes it.
        /// </summary>
        public bool WatingForDecision
        {
            get; set;
        } = true;



        /// <summary>
        /// The results array has 10 entries, while TstContHlp creates 13 settings entries.
        /// meterTestSettings starts as null.
        /// </summary>
        public TestSetupContainer()
        {
            meterTestResults = new MeterTestResults[10];

        }

        public TempSouceType TempSouce
        {
            get; set;
        }

        /// <summary>
        /// TstContHlp converts this to and from an integer size through MeterSizeConverter.
        /// </summary>
        public Jaltelio.Common.Logic.ProductionOrderCore.OrderData.MeterSize MeterSize
        {
            get; set;
        }

        public int DelayInSBeforStart
        {
            get; set;
        }

        public bool AllChanelsRequired
        {
            get; set;
        }

        public bool ProductionMode
        {
            get; set;
        }

        /// <summary>
        /// TstContHlp writes this through SetTestRun; its COM interface offers no getter for it.
        /// </summary>
        public int TestRunNumber
        {
            get; set;
        }

        /// <summary>
        /// Slot n is stored at index n-1.
        /// </summary>
        public MeterTestSettings[] meterTestSettings
        {
            get; set;
        }


        /// <summary>
        /// ToString iterates this array without a null check, so it must stay non-null.
        /// </summary>
        public MeterTestResults[] meterTestResults
        {
            get; set;
        }

        /// <summary>
        /// The internal setter lets outside code only read this; it is null until this assembly
        /// assigns it.
        /// </summary>
        public CordonelPreadjustmentUi.PreAdjustmentSettingsContainer PreAdjustmentSettingsContainer
        {
            get;
            internal set;
        }




        public override string ToString()
        {
            var builder = new StringBuilder();

            builder.AppendLine($"WatingForDecision={WatingForDecision}");
            builder.AppendLine($"TempSouce={TempSouce}");
            builder.AppendLine($"MeterSize={MeterSize}");

            builder.AppendLine($"DelayInSBeforStart={DelayInSBeforStart}");
            builder.AppendLine($"AllChanelsRequired={AllChanelsRequired}");
            builder.AppendLine($"ProductionMode={ProductionMode}");

            // meterTestSettings is still null until the first per-slot setting is made.
            foreach (var m in meterTestSettings ?? new MeterTestSettings[0])
            {
                // Slots that were never set stay null in the array and are skipped.
                if (m != null)
                {
                    builder.AppendLine($"Slot={m.Slot}");
                    builder.AppendLine($"SerialNr={m.SerialNr}");
                    builder.AppendLine($"FlowTesting={m.FlowTesting}");
                    builder.AppendLine($"PreAdjustment={m.PreAdjustment}");
                    builder.AppendLine($"FlowAdjustment={m.FlowAdjustment}");
                    builder.AppendLine($"FlowAdjustmentTarget={m.FlowAdjustmentTarget}");
                    builder.AppendLine($"meterType={m.meterType}");
                    builder.AppendLine($"FlowTestingOnlyForward={m.FlowTestingOnlyForward}");
                    builder.AppendLine($"FlowTestingOnlyRevers={m.FlowTestingOnlyRevers}");
                }
            }

            foreach (var m in meterTestResults)
            {
                // Result entries that were never filled stay null and are skipped.
                if (m != null)
                {
                    builder.AppendLine($"Slot={m.Slot}");
                    builder.AppendLine($"Sr={m.SerialNr}");
                    foreach (var i in m.Results)
                    {
                        builder.AppendLine($"MeasuredRefFlowQmPerH={i.MeasuredRefFlowQmPerH}");
                        builder.AppendLine($"MeasuredDutFlowQmPerH={i.MeasuredDutFlowQmPerH}");
                    }
                }
            }


            // The returned text is the Json.NET form of this object, which covers its public
            // properties, including both arrays and the preadjustment container.
            return JsonConvert.SerializeObject(this);
        }

    }
}
