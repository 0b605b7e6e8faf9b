/*
 * Collects hand text per table and sends it to a service in batches. Each AddHand appends to a
 * buffer and raises both a per-instance count and a count shared by all instances. Flush
 * compresses the buffer with Compressor and passes it, with the site, game type, level and table
 * name, to the sink. Whether or not that send succeeds, Flush then empties the buffer and
 * subtracts this instance's count from the shared total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log.net.dranerio.galrinia;


namespace MyHandSender
{
    public class MyLog
    {
        /// <summary>
        /// Shared by all instances, so every change to it goes through padlock.
        /// </summary>
        private static int totalNumberOfHands = 0;
        private static object padlock = new object();
        
        private StringBuilder hhStringBuilder;
        private int numberOfHands;

        private string siteId;
        private string gameType;
        private string level;
        private string tableName;
        private Service1 handSink;
        private Compressor compressor;

        private String KEY = "YOUR_SERVICE_KEY";

        public MyLog(string _siteId, string _gameType, string _level, string _tableName)
        {
            this.hhStringBuilder = new StringBuilder();
            this.compressor = new Compressor();
            this.siteId = _siteId;
            this.gameType = _gameType;
            this.level = _level;
            this.tableName = _tableName;
            this.handSink = new Service1();
        }

        public string GameType
        {
            get { return this.gameType; }
            set { this.gameType = value; }
        }

        public string Level
        {
            get { return this.level; }
            set { this.level = value; }
        }

        public void AddHand(string hand)
        {
            this.hhStringBuilder.Append(hand);
            this.numberOfHands++;
            lock (MyLog.padlock)
            {
                MyLog.totalNumberOfHands++;
            }
        }

        public int GetNumberOfHands()
        {
            return this.numberOfHands;
        }

        public int GetTotalNumberOfHands()
        {
            return MyLog.totalNumberOfHands;
        }

        /// <summary>
        /// Returns false if compressing or sending throws; the buffered hands are dropped either
        /// way, so a failed batch is not sent again.
        /// </summary>
        public bool Flush()
        {
            bool success = false;
            try
            {
                // Hands are joined in the order they were appended, with no separator added
                // between them.
                string hand = this.hhStringBuilder.ToString();
                string compressedHand = this.compressor.Compress(hand);
                this.handSink.GetClientData(
                    compressedHand,
                    this.siteId,
                    this.gameType,
                    this.level,
                    this.tableName,
                    this.KEY);

                success = true;
            }
            catch
            {
                success = false;
            }
            finally 
            {
                this.hhStringBuilder.Remove(0, this.hhStringBuilder.Length);
                lock (MyLog.padlock)
                {
                    // Only this instance's hands leave the shared total; for example, with 3 hands
                    // here and 5 in other instances, the total goes from 8 to 5.
                    MyLog.totalNumberOfHands -= this.numberOfHands;
                }
                this.numberOfHands = 0;
            }

            return success;
        }

        public string TestService()
        {
            return this.handSink.HelloWorld();
        }
    }
}
