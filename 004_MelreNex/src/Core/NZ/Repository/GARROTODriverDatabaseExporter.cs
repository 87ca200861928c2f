/*
 * Copies the database file at GARROTODriverDatabase.DatabaseLocation into a stream supplied by the
 * caller, logging progress to the console.
 */
using System;
using System.IO;

namespace MelreNex.Core.NZ.Repository
{
    public class GARROTODriverDatabaseExporter
    {
        public static void ExportDB(Stream outputStream)
        {
            FileStream database = null;
            try
            {
                Console.WriteLine("Exporting database " + GARROTODriverDatabase.DatabaseLocation + "...");

                database = new FileStream(GARROTODriverDatabase.DatabaseLocation, FileMode.Open, FileAccess.Read);
                // The copy runs from the start of the file to the output's current position, and
                // outputStream is neither flushed nor closed, so the caller owns it.
                database.CopyTo(outputStream);

                Console.WriteLine("Database export completed.");
            }
            catch (Exception e)
            {
                Console.WriteLine("Database export failed: " + e.Message);
                // After logging, this rethrows with the original stack.
                throw;
            }
            finally
            {
                if (database != null)
                {
                    try
                    {
                        // Errors from Close are swallowed, so they cannot replace an exception
                        // already propagating from the copy.
                        database.Close();
                    }
                    catch (Exception closeE)
                    {
                    }
                }
            }
        }
    }
}
