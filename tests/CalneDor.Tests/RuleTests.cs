/*
 * Unit checks that need no main window: queue event order, formula evaluation, routing of ECU
 * replies by the running command, grid bounds and percent steps, and per-mode resource strings.
 * CommandResponseHandler and UIUtility come from GetInstance, so the handlers added here stay on
 * those shared instances.
 */
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using CalneDor;
using SYVERIO.CalneDor;
using Xunit;

namespace CalneDor.Tests
{
    public class RuleTests
    {
        [Fact]
        public void QueueHandlerRaisesOncePerItemInOrder()
        {
            var handler = new CalneDor.Utils.QueueHandler();
            var seen = new List<object>();
            var done = new ManualResetEvent(false);
            // The event may be raised on another thread, hence the lock around the list; the 50th
            // item sets the event the test waits on.
            handler.QueueDequeued += item => { lock (seen) { seen.Add(item); if (seen.Count == 50) done.Set(); } };
            for (int i = 0; i < 50; i++)
            {
                handler.Enqueue(i);
            }
            Assert.True(done.WaitOne(5000));
            // The pause gives any extra raise time to arrive, so the count check catches an item
            // raised twice.
            Thread.Sleep(100);
            Assert.Equal(50, seen.Count);
            for (int i = 0; i < 50; i++)
            {
                Assert.Equal(i, seen[i]);
            }
        }

        [Fact]
        public void GraphConfigurationEvaluatesFormulaOnlyWhenEnabledAndValid()
        {
            // RPM has a valid formula, TPS an empty one and MAP one that cannot be parsed. With x
            // = 3 the RPM formula gives 3*2+1 = 7, while the empty and the broken formula both
            // return the input 3.
            var config = new GraphConfiguration { RpmFunction = "x*2+1", TpsFunction = "", MapFunction = "x+(", EnableCustomFunction = true };
            Assert.Equal(7, config.getRpmFunctionValue(3));
            Assert.Equal(3, config.getTpsFunctionValue(3));
            Assert.Equal(3, config.getMapFunctionValue(3));
            // With the switch off even the valid formula is skipped.
            config.EnableCustomFunction = false;
            Assert.Equal(3, config.getRpmFunctionValue(3));
        }

        [Fact]
        public void RepliesReachTheHandlersOfTheRunningCommand()
        {
            CommandResponseHandler handler = CommandResponseHandler.GetInstance();
            var raised = new List<string>();
            handler.writeSuccess += () => raised.Add("written");
            handler.writeFailed += () => raised.Add("not written");
            handler.ecuDataReceived += data => raised.Add("read " + data.Length);
            // A write-all reply during a write raises writeSuccess, and a read-all reply during a
            // write raises writeFailed. A read-all reply during a read hands all three bytes to
            // ecuDataReceived. A write-all reply during realtime raises none of the three.
            handler.readData(new byte[] { CommandResponseHandler.writeAllCommand }, Command.write);
            handler.readData(new byte[] { CommandResponseHandler.readAllCommand }, Command.write);
            handler.readData(new byte[] { CommandResponseHandler.readAllCommand, 1, 2 }, Command.read);
            handler.readData(new byte[] { CommandResponseHandler.writeAllCommand }, Command.realtime);
            Assert.Equal(new[] { "written", "not written", "read 3" }, raised);
        }

        [Fact]
        public void GridBoundsFollowTheGridNames()
        {
            UIUtility utility = UIUtility.GetInstance();
            Assert.Equal(50, utility.getMaxValueForGrid("dgFuel11Grid"));
            Assert.Equal(-127, utility.getMinValueForGrid("dgAirTempInjection"));
            // A grid name with no known bound gives 0.
            Assert.Equal(0, utility.getMaxValueForGrid("unknownGrid"));
            Assert.Equal(50m, utility.incPercent(45, 50, false, 50, 0));
            Assert.Equal(23m, utility.incPercent(20, 15, true, 50, 0));
        }

        [Fact]
        public void EachTuningModeReadsItsOwnResources()
        {
            UIUtility utility = UIUtility.GetInstance();
            var headers = new HashSet<string>();
            for (int mode = 0; mode <= 4; mode++)
            {
                string header = utility.getResourceStringForKey("MainForm_header", mode);
                Assert.False(string.IsNullOrEmpty(header));
                headers.Add(header);
                Assert.NotNull(utility.getResourceStringForKey("dgCoolantInjectionEnrich_column10_header", mode));
            }
            // Five distinct headers show that modes 0 to 4 each read their own text; mode -1 falls
            // back to mode 0's.
            Assert.Equal(5, headers.Count);
            Assert.Equal(utility.getResourceStringForKey("MainForm_header", 0), utility.getResourceStringForKey("MainForm_header", -1));
        }
    }
}
