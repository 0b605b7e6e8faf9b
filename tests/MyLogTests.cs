using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace MyHandSender.Tests
{
    // One class, so xunit runs these tests one at a time: the counts are shared, and the
    // test without a service must not meet a stand-in that another test started.
    public class MyLogTests
    {
        static Process StartService()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HandHistoryService.exe"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            Process service = Process.Start(start);
            // Consumes the "Listening on" line, which is printed only after the listener has
            // started, so no call is sent too early.
            service.StandardOutput.ReadLine();
            return service;
        }

        static void Stop(Process service)
        {
            service.Kill();
            // Waits for the exit so the listener is gone before a later test runs, including the
            // one that expects no service.
            service.WaitForExit();
        }

        [Fact]
        public void EachTableCountsItsOwnHandsAndTheTotalCountsAll()
        {
            MyLog first = new MyLog("site1", "NLHE", "1/2", "Table 1");
            // Taken before any hands are added, since other tests may have left hands in the
            // shared total.
            int total = first.GetTotalNumberOfHands();
            MyLog second = new MyLog("site1", "PLO", "2/4", "Table 2");
            first.AddHand("h1;");
            first.AddHand("h2;");
            second.AddHand("h3;");

            Assert.Equal(2, first.GetNumberOfHands());
            Assert.Equal(1, second.GetNumberOfHands());
            Assert.Equal(total + 3, second.GetTotalNumberOfHands());
        }

        [Fact]
        public void FlushSendsThisTablesHandsAndDropsOnlyItsCount()
        {
            Process service = StartService();
            try
            {
                MyLog sent = new MyLog("site1", "NLHE", "1/2", "Table 1");
                MyLog kept = new MyLog("site2", "PLO", "2/4", "Table 2");
                sent.AddHand("Hand 1: Café bets; ");
                kept.AddHand("Hand 9: Bob folds; ");
                sent.AddHand("Hand 2: Ann calls; ");
                int total = sent.GetTotalNumberOfHands();

                Assert.True(sent.Flush());
                Assert.Equal("site1 NLHE 1/2 Table 1: Hand 1: Café bets; Hand 2: Ann calls; ", service.StandardOutput.ReadLine());
                Assert.Equal(0, sent.GetNumberOfHands());
                Assert.Equal(1, kept.GetNumberOfHands());
                Assert.Equal(total - 2, sent.GetTotalNumberOfHands());
            }
            finally
            {
                Stop(service);
            }
        }

        [Fact]
        public void FlushWithNoServiceFailsAndDropsThisTablesHands()
        {
            MyLog log = new MyLog("site1", "NLHE", "1/2", "Table 1");
            log.AddHand("h1;");
            log.AddHand("h2;");
            int total = log.GetTotalNumberOfHands();

            // With nothing listening, Flush returns false, yet this table's hands still leave both
            // counts.
            Assert.False(log.Flush());
            Assert.Equal(0, log.GetNumberOfHands());
            Assert.Equal(total - 2, log.GetTotalNumberOfHands());
        }

        [Fact]
        public void TestServiceReturnsTheServicesGreeting()
        {
            Process service = StartService();
            try
            {
                Assert.Equal("Hello World", new MyLog("site1", "NLHE", "1/2", "Table 1").TestService());
            }
            finally
            {
                Stop(service);
            }
        }
    }
}
