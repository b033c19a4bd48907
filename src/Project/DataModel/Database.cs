/*
 * Keeps the player's saved progress, mostly in an SQLite database and partly in PlayerPrefs.
 * Connect opens the connection through SQLiteService, creates each table and runs Upgrade, and it
 * must run before any other method that uses the static connection. Single-row tables (stage,
 * gold, hero) are read and written through First(), so they rely on the default row that
 * CreateTable inserts. Purchases are stored as one row per bought id (and per level for pets). Ad
 * views are stored as per-id counters that are inserted on the first view and incremented
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using SQLite4Unity3d;
using Project.Table;

namespace Project.DataModel
{
    public class Database
    {
        private static SQLiteConnection connection;
        private static string itemCountKey = "database_item_count";
        private static string guideKey = "database_guide";

        /// <summary>
        /// Five tables get a default row so their First() readers always find one. The ad-count and
        /// pet tables start empty, because their rows are created per id on demand.
        /// </summary>
        public static void Connect(string databaseName)
        {
            SQLiteService.Connect(databaseName);
            connection = SQLiteService.Connection;

            CreateTable<LevelProgress>(connection, true);
            CreateTable<Finance>(connection, true);
            CreateTable<Hero>(connection, true);
            CreateTable<PurchaseDragon>(connection, true);
            CreateTable<AdDragon>(connection, false);
            CreateTable<PurchaseBreath>(connection, true);
            CreateTable<AdBreath>(connection, false);
            CreateTable<PurchasePet>(connection, false);
            CreateTable<AdPet>(connection, false);

            Upgrade();
        }

        /// <summary>
        /// Runs on every Connect, after the tables exist, so its changes apply to whatever data is
        /// already stored.
        /// </summary>
        private static void Upgrade()
        {
            // Pet purchase rows at level 0 are removed, so GetPurchasePetLevels,
            // GetPurchasePetCount and GetPurchasePetLevel never see them.
            foreach (PurchasePet purchasePetLevel in connection.Table<PurchasePet>().Where(x => x.Level.Equals(0)))
            {
                connection.Delete(purchasePetLevel);
            }

            foreach (PurchasePet purchasePet in connection.Table<PurchasePet>())
            {
                if (purchasePet.Pet_Id.Equals(0))
                {
                    purchasePet.Pet_Id = 0;
                    connection.Update(purchasePet);
                }
            }

            foreach (AdPet adPet in connection.Table<AdPet>())
            {
                if (adPet.Pet_Id.Equals(0))
                {
                    adPet.Pet_Id = 0;
                    connection.Update(adPet);
                }
            }
        }

        public static bool IsGuideOn()
        {
            // Defaults to 1, so the guide counts as on until SetGuideOn(false) is stored.
            return PlayerPrefs.GetInt(guideKey, 1) == 1;
        }

        public static void SetGuideOn(bool isOn)
        {
            PlayerPrefs.SetInt(guideKey, isOn ? 1 : 0);
        }

        public static int GetStageLevel()
        {
            return connection.Table<LevelProgress>().First().Stage;
        }

        public static void SetStageLevel(int level)
        {
            LevelProgress record = connection.Table<LevelProgress>().First();

            record.Stage = level;

            connection.Update(record);
        }

        public static int GetGold()
        {
            return connection.Table<Finance>().First().Gold;
        }

        public static void SetGold(int gold)
        {
            Finance record = connection.Table<Finance>().First();

            record.Gold = gold;

            connection.Update(record);
        }

        /// <summary>
        /// Reads, adds and writes back in one step, so a negative argument spends gold. Example:
        /// stored 120, AddGold(30) stores 150, AddGold(-50) then stores 100.
        /// </summary>
        public static void AddGold(int gold)
        {
            Finance record = connection.Table<Finance>().First();

            record.Gold = record.Gold + gold;

            connection.Update(record);
        }

        public static int GetItemCount()
        {
            // -1 means the count has never been saved, which is different from a saved 0.
            return PlayerPrefs.GetInt(itemCountKey, -1);
        }

        public static void SetItemCount(int count)
        {
            PlayerPrefs.SetInt(itemCountKey, count);
        }

        public static Hero GetHeroRecord()
        {
            return connection.Table<Hero>().First();
        }

        /// <summary>
        /// Update changes an existing row and inserts nothing, so pass the record obtained from
        /// GetHeroRecord.
        /// </summary>
        public static void SetHeroRecord(Hero record)
        {
            connection.Update(record);
        }

        public static bool GetDragonPurchased(int id)
        {
            // True only when exactly one PurchaseDragon row holds this id. Zero rows, or the same
            // id inserted twice, gives false.
            return GetPurchaseDragonIds().FindAll(x => x == id).Count == 1;
        }

        public static List<int> GetPurchaseDragonIds()
        {
            var table = connection.Table<PurchaseDragon>();

            List<int> ids = new List<int>();

            // Count() and ElementAt(i) each run a query, so reading n rows issues about 2n
            // queries. Ids come back in table order.
            for (int i = 0; i < table.Count(); i++)
            {
                ids.Add(table.ElementAt(i).Dragon_Id);
            }

            return ids;
        }

        public static void AddPurchaseDragon(int id)
        {
            PurchaseDragon record = new PurchaseDragon();

            record.Dragon_Id = id;

            // Inserts without checking for an existing row. Callers check GetDragonPurchased first
            // to keep one row per id.
            connection.Insert(record);
        }

        /// <summary>
        /// Returns 0 when the table is empty or has no row for this id.
        /// </summary>
        public static int GetDragonAdCount(int id)
        {
            var table = connection.Table<AdDragon>();

            if (0 < table.Count())
            {
                var record = table.Where(x => x.Id == id);

                if (0 < record.Count())
                {
                    return record.First().Count;
                }
            }

            return 0;
        }

        /// <summary>
        /// The first view inserts a row for the id, and later views increment that row's Count and
        /// update it.
        /// </summary>
        public static void AddDragonAdCount(int id)
        {
            var tableRecord = connection.Table<AdDragon>().Where(x => x.Id == id);

            if (tableRecord.Count() == 0)
            {
                AdDragon record = new AdDragon();

                record.Id = id;
                record.Count++;

                connection.Insert(record);
            }
            else
            {
                var record = tableRecord.First();

                record.Count++;

                connection.Update(record);
            }
        }

        /// <summary>
        /// Despite the Magic names, this method and GetPurchaseMagicIds/AddPurchaseMagic all work
        /// on the PurchaseBreath table's Breath_Id column, with the same exactly-one rule as
        /// dragons.
        /// </summary>
        public static bool GetBreathPurchased(int id)
        {
            return GetPurchaseMagicIds().FindAll(x => x == id).Count == 1;
        }

        public static List<int> GetPurchaseMagicIds()
        {
            var table = connection.Table<PurchaseBreath>();

            List<int> ids = new List<int>();

            for (int i = 0; i < table.Count(); i++)
            {
                ids.Add(table.ElementAt(i).Breath_Id);
            }

            return ids;
        }

        public static void AddPurchaseMagic(int id)
        {
            PurchaseBreath record = new PurchaseBreath();

            record.Breath_Id = id;

            connection.Insert(record);
        }

        /// <summary>
        /// Same lookup as GetDragonAdCount, applied to AdBreath. Returns 0 when no row exists for
        /// the id.
        /// </summary>
        public static int GetBreathAdCount(int id)
        {
            var table = connection.Table<AdBreath>();

            if (0 < table.Count())
            {
                var record = table.Where(x => x.Id == id);

                if (0 < record.Count())
                {
                    return record.First().Count;
                }
            }

            return 0;
        }

        public static void AddBreathAdCount(int id)
        {
            var tableRecord = connection.Table<AdBreath>().Where(x => x.Id == id);

            if (tableRecord.Count() == 0)
            {
                AdBreath record = new AdBreath();

                record.Id = id;
                record.Count++;

                connection.Insert(record);
            }
            else
            {
                var record = tableRecord.First();

                record.Count++;

                connection.Update(record);
            }
        }

        /// <summary>
        /// Counts rows for every pet and level together, not distinct pets.
        /// </summary>
        public static int GetPurchasePetCount()
        {
            return connection.Table<PurchasePet>().Count();
        }

        public static int GetPurchasePetCountById(int id)
        {
            return GetPurchasePetLevels(id).Count;
        }

        /// <summary>
        /// Returns one entry per stored row for this pet, so pet 2 bought at levels 1 and 2 gives
        /// [1, 2] in table order.
        /// </summary>
        public static List<int> GetPurchasePetLevels(int id)
        {
            var table = connection.Table<PurchasePet>();

            List<int> levels = new List<int>();

            for (int i = 0; i < table.Count(); i++)
            {
                if (table.ElementAt(i).Pet_Id.Equals(id))
                {
                    levels.Add(table.ElementAt(i).Level);
                }
            }

            return levels;
        }

        public static void AddPurchasePet(int id, int level)
        {
            PurchasePet record = new PurchasePet();

            record.Pet_Id = id;
            record.Level = level;

            connection.Insert(record);
        }

        /// <summary>
        /// Returns the highest stored level for the pet, or 0 if none. Example: rows for pet 2 at
        /// levels 1, 3 and 2 order descending to 3 first, so 3 is returned.
        /// </summary>
        public static int GetPurchasePetLevel(int id)
        {
            var table = connection.Table<PurchasePet>().Where(x => x.Pet_Id.Equals(id));

            if (0 < table.Count())
            {
                return table.ThenByDescending(x => x.Level).First().Level;
            }

            return 0;
        }

        /// <summary>
        /// Ad views for pets are counted per pair of pet id and level, so each level has its own
        /// counter.
        /// </summary>
        public static int GetPetAdCount(int id, int level)
        {
            var table = connection.Table<AdPet>();

            if (0 < table.Count())
            {
                var record = table.Where(x => x.Pet_Id.Equals(id) && x.Level.Equals(level));

                if (0 < record.Count())
                {
                    return record.First().Count;
                }
            }

            return 0;
        }

        /// <summary>
        /// A new (id, level) pair is inserted with Count 1, and later calls increment it. Example:
        /// three calls leave Count at 3.
        /// </summary>
        public static void AddPetAdCount(int id, int level)
        {
            var tableRecord = connection.Table<AdPet>().Where(x => x.Pet_Id.Equals(id) && x.Level.Equals(level));

            if (tableRecord.Count() == 0)
            {
                AdPet record = new AdPet();

                record.Pet_Id = id;
                record.Level = level;
                record.Count = 1;

                connection.Insert(record);
            }
            else
            {
                var record = tableRecord.First();

                record.Count++;

                connection.Update(record);
            }
        }

        /// <summary>
        /// The single '&amp;' evaluates Count() even when createDefault is false. A default row is
        /// inserted only when the table is empty and createDefault is true, so reconnecting never
        /// adds a second default row.
        /// </summary>
        private static void CreateTable<T>(SQLiteConnection connection, bool createDefault) where T : new()
        {
            connection.CreateTable<T>();

            if (connection.Table<T>().Count() == 0 & createDefault)
            {
                var record = new T();
                connection.Insert(record);
            }
        }
    }
}
