/*
 * Builds a log for one table, adds two hands, and prints this table's and all tables' hand counts
 * before and after a flush. Between the two, it calls the service's greeting and prints the error
 * message if that call throws.
 */
using System;

namespace MyHandSender
{
    class Program
    {
        static void Main()
        {
            MyLog log = new MyLog("site1", "NLHE", "0.5/1", "Table 1");
            log.AddHand("Hand #1: Alice raises, Bob folds; ");
            log.AddHand("Hand #2: Bob raises, Alice calls; ");
            Console.WriteLine("Hands at this table: " + log.GetNumberOfHands() + ", at all tables: " + log.GetTotalNumberOfHands());
            try
            {
                Console.WriteLine("Service says: " + log.TestService());
            }
            catch (Exception e)
            {
                Console.WriteLine("Service not reached: " + e.Message);
            }
            Console.WriteLine("Flushed: " + log.Flush());
            Console.WriteLine("Hands at this table: " + log.GetNumberOfHands() + ", at all tables: " + log.GetTotalNumberOfHands());
        }
    }
}
