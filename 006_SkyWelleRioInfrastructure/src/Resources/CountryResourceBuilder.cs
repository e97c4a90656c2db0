/*
 * Upserts every country from an IResourceReader<Country> into the Countries table through the
 * given adapter. BuildDatabaseTable checks each CountryCode with a scalar select. It prepares an
 * insert for codes not found and an update for existing ones, then runs the prepared commands in
 * order and reports success as a bool.
 */
using Sky.WelleRio.Domain.Clusters;
using Sky.NetCore;
using Sky.NetCore.Database;
using Sky.NetCore.Resources;
using System;
using System.Collections.Generic;

namespace Sky.WelleRio.Infrastructure.Resources
{
    public class CountryResourceBuilder : IResourceBuilder
    {
        private IDatabaseAdapter DatabaseAdapter { get; }
        private IResourceReader<Country> ResourceReader { get; }

        public CountryResourceBuilder(IDatabaseAdapter databaseAdapter, IResourceReader<Country> resourceReader)
        {
            DatabaseAdapter = databaseAdapter;
            ResourceReader = resourceReader;
        }

        public bool BuildDatabaseTable()
        {
            try
            {
                var listObj = ResourceReader.GetAll();
                string strSql = "";

                List<string> listStr = new List<string>();

                // All existence checks run before any write, so a country listed twice by the
                // reader gets two inserts when its code was not in the table at the start.
                foreach (var obj in listObj)
                {
                    strSql = "Select CountryCode From Countries Where CountryCode = " + MainHelper.QTS(obj.CountryCode);
                    var ObjectCount = DatabaseAdapter.ExecuteScalarCommand(strSql);

                    object alpha2code = MainHelper.QTS(obj.Alpha2Code);

                    if (ObjectCount == null)
                    {
                        strSql = "Insert into Countries (CountryCode, CountryName, CountryNameAlternate, NationalityName, NationalityNameAlternate, Alpha2Code)";
                        // Empty or whitespace nationality names are written as SQL null, while the
                        // country names and the Alpha2Code always pass through MainHelper.QTS.
                        strSql += " Values (" + MainHelper.QTS(obj.CountryCode) + "," + MainHelper.QTS(obj.CountryName) + "," + MainHelper.QTS(obj.CountryNameAlternate) + "," +
                                                (!string.IsNullOrWhiteSpace(obj.NationalityName) ? MainHelper.QTS(obj.NationalityName) : " null ") + "," +
                                                (!string.IsNullOrWhiteSpace(obj.NationalityNameAlternate) ? MainHelper.QTS(obj.NationalityNameAlternate) : " null ") + "," +
                                                alpha2code + ")";

                        listStr.Add(strSql);
                    }
                    else
                    {

                        strSql = "Update Countries set CountryName = " + MainHelper.QTS(obj.CountryName) + ", CountryNameAlternate = " + MainHelper.QTS(obj.CountryNameAlternate) + ", NationalityName = " +
                                                                            (!string.IsNullOrWhiteSpace(obj.NationalityName) ? MainHelper.QTS(obj.NationalityName) : " null ") + ", NationalityNameAlternate = " +
                                                                            (!string.IsNullOrWhiteSpace(obj.NationalityNameAlternate) ? MainHelper.QTS(obj.NationalityNameAlternate) : " null ") + ", Alpha2Code = " + alpha2code;
                        strSql += " Where CountryCode =" + MainHelper.QTS(obj.CountryCode);

                        listStr.Add(strSql);
                    }
                }

                // Commands run one by one; if one throws, the catch returns false and the commands
                // already executed are not undone here.
                foreach (var command in listStr)
                    DatabaseAdapter.ExecuteNonQueryCommand(command);

                return true;
            }
            catch (Exception)
            {
                // Any exception from the reader, the lookup queries or the writes becomes false,
                // which RebuildResources treats as a failed rebuild.
                return false;
            }
        }
    }
}
