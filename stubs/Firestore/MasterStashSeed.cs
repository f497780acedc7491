// Stand-in for Google.Cloud.Firestore (not served here): the shared master stash that the online service holds
// for every user. In this stand-in the collection "master_stash" starts with the entries below, written once when
// the stand-in's project folder is first made (the online catalogue itself cannot be had here).
using System;
using System.Collections.Generic;
using System.IO;

namespace Google.Cloud.Firestore
{
    internal static class MasterStashSeed
    {
        private const string Collection = "master_stash";

        // Name, duration (s), delay (s), shots, caliber, description, UPC, manufacturer, price
        private static readonly object[][] entries =
        {
            new object[] { "Red Peony Shell", 3f, 2.5f, 1, 75, "Single red peony break", "700000000011", "Sample Fireworks Co.", 4.5f },
            new object[] { "Green Peony Shell", 3f, 2.5f, 1, 75, "Single green peony break", "700000000028", "Sample Fireworks Co.", 4.5f },
            new object[] { "Gold Willow Shell", 5f, 3f, 1, 100, "Long hanging gold willow", "700000000035", "Sample Fireworks Co.", 7f },
            new object[] { "Silver Crossette Cake", 20f, 1f, 25, 30, "Silver crossette fan, 25 shots", "700000000042", "Demo Pyro Works", 39.99f },
            new object[] { "Blue Comet Cake", 15f, 1f, 16, 30, "Blue comets with crackle tails", "700000000059", "Demo Pyro Works", 29.99f },
            new object[] { "Purple Dahlia Cake", 25f, 1.5f, 36, 25, "Purple dahlia breaks in a W fan", "700000000066", "Demo Pyro Works", 54.99f },
            new object[] { "Crackling Mine", 2f, 0f, 1, 50, "Ground mine of crackling stars", "700000000073", "Sample Fireworks Co.", 6f },
            new object[] { "White Strobe Fountain", 40f, 0f, 1, 0, "White strobing fountain", "700000000080", "Ground Effects Ltd.", 12.5f },
            new object[] { "Red Strobe Fountain", 40f, 0f, 1, 0, "Red strobing fountain", "700000000097", "Ground Effects Ltd.", 12.5f },
            new object[] { "Brocade Crown Shell", 4f, 3f, 1, 125, "Brocade crown with glittering tips", "700000000103", "Sample Fireworks Co.", 11f },
            new object[] { "Rainbow Peony Cake", 18f, 1f, 49, 20, "Multi-color peonies, 49 shots", "700000000110", "Demo Pyro Works", 44.99f },
            new object[] { "Titanium Salute", 1f, 2f, 1, 75, "Loud report with titanium flash", "700000000127", "Sample Fireworks Co.", 5f }
        };

        /// <summary>
        /// Writes the entries when the project folder does not exist yet.
        /// </summary>
        public static void SeedNewProject(string projectFolder)
        {
            if (Directory.Exists(projectFolder))
            {
                return;
            }
            Timestamp added = Timestamp.FromDateTime(new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            for (int i = 0; i < entries.Length; i++)
            {
                object[] entry = entries[i];
                string recID = "MasterStashSeed" + (i + 1).ToString("00000");
                Dictionary<string, object> fields = new Dictionary<string, object>
                {
                    { "RecID", recID },
                    { "Timestamp", added },
                    { "WasDeleted", false },
                    { "Name", entry[0] },
                    { "Duration", entry[1] },
                    { "Delay", entry[2] },
                    { "Shots", entry[3] },
                    { "Caliber", entry[4] },
                    { "Description", entry[5] },
                    { "UPC", entry[6] },
                    { "Manufacturer", entry[7] },
                    { "Price", entry[8] },
                    { "Approved", true },
                    { "UserID", "" }
                };
                LocalDocumentStore.Write(projectFolder, Collection + "/" + recID, FirestoreMapper.ToFields(fields));
            }
        }
    }
}
