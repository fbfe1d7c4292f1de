/*
 * Tests DataSerializer's round trips. Lists and single items go out to XML and come back with
 * their values, nulls, booleans and other value types intact. An item can be read back by the full
 * or the short name of its type. The tests also build objects from a CSV line, from an XML node's
 * attributes, and by copying the matching properties of an object of another type.
 */
using System;
using System.Collections.Generic;
using QuaviRa.DataAccess.Wcf;
using QuaviRa.ERP.AccountingRule.Models;
using Xunit;

namespace QuaviRa.Tests
{
    public class DataSerializerTests
    {
        [Fact]
        public void ListRoundTripKeepsValuesNullsAndBooleans()
        {
            // The name holds &, quotes, angle brackets, an apostrophe and accents, to check that
            // the text survives XML escaping. The nullable fields are left null.
            var entry = new EntryModel { Id = Guid.NewGuid(), EntryDate = new DateTime(2026, 3, 4, 5, 6, 7), Name = "Vente & \"remise\" <10%> d'été", IsValid = true, GuideId = null, ValidateDate = null };
            var other = new EntryModel { Id = Guid.NewGuid(), GuideId = Guid.NewGuid(), IsValid = false };
            // The element type is passed explicitly, since the list is typed as object.
            var xml = DataSerializer.SerializeList(new List<object> { entry, other }, typeof(EntryModel));

            var back = DataSerializer.DeserializeData<EntryModel>(xml);

            Assert.Equal(2, back.Count);
            Assert.Equal(entry.Id, back[0].Id);
            Assert.Equal(entry.EntryDate, back[0].EntryDate);
            Assert.Equal("Vente & \"remise\" <10%> d'été", back[0].Name);
            Assert.True(back[0].IsValid);
            Assert.Null(back[0].GuideId);
            Assert.Null(back[0].ValidateDate);
            Assert.False(back[1].IsValid);
            Assert.Equal(other.GuideId, back[1].GuideId);
        }

        /// <summary>
        /// Holds one property each of double, float, short, byte and an enum, so that reading back
        /// is checked for each of these types.
        /// </summary>
        public class Measure
        {
            public double Ratio { get; set; }
            public float Rate { get; set; }
            public short Count { get; set; }
            public byte Level { get; set; }
            public QuaviRa.DataAccess.OperationLevels Severity { get; set; }
        }

        [Fact]
        public void ListRoundTripReadsOtherValueTypes()
        {
            var measure = new Measure { Ratio = 0.25, Rate = 1.5f, Count = -3, Level = 7, Severity = QuaviRa.DataAccess.OperationLevels.Warning };
            var back = Assert.Single(DataSerializer.DeserializeData<Measure>(DataSerializer.SerializeList(new List<object> { measure }, typeof(Measure))));
            Assert.Equal(0.25, back.Ratio);
            Assert.Equal(1.5f, back.Rate);
            Assert.Equal(-3, back.Count);
            Assert.Equal(7, back.Level);
            Assert.Equal(QuaviRa.DataAccess.OperationLevels.Warning, back.Severity);
        }

        [Fact]
        public void ItemRoundTripFindsTheTypeByFullOrShortName()
        {
            var line = new EntryLineModel { Id = Guid.NewGuid(), LineNumber = 3, Amount = 12.5m, AmountDirection = "D" };
            // The item is written under its short type name.
            var xml = DataSerializer.SerializeItem(line, line.GetType().Name);

            var byFullName = (EntryLineModel)DataSerializer.DeserializeItem(xml, typeof(EntryLineModel).FullName);
            var byName = (EntryLineModel)DataSerializer.DeserializeItem(xml, "EntryLineModel");

            Assert.Equal(line.Id, byFullName.Id);
            Assert.Equal(3, byFullName.LineNumber);
            Assert.Equal(12.5m, byName.Amount);
            Assert.Equal("D", byName.AmountDirection);
            // An unknown type name throws IndexOutOfRangeException rather than returning null.
            Assert.Throws<IndexOutOfRangeException>(() => DataSerializer.DeserializeItem(xml, "Inconnu"));

            var account = new AccountModel { Numero = "627", Label = "Frais & \"commissions\" <banque> d'agios" };
            var accountBack = (AccountModel)DataSerializer.DeserializeItem(DataSerializer.SerializeItem(account, "AccountModel"), "AccountModel");
            Assert.Equal(account.Label, accountBack.Label);
        }

        [Fact]
        public void CsvAndXmlItemsAndObjectCopies()
        {
            // The column "numero" differs in case from the property Numero, and the assertion
            // below shows the names are still matched to it.
            var columns = new[] { "numero", "Label", "IsVTAAccount" };
            // The text "1" is converted to true for the boolean column.
            var account = DataSerializer.DeserializeItemFromCSV<AccountModel>(columns, "44571;TVA collectée;1", new[] { ';' });
            Assert.Equal("44571", account.Numero);
            Assert.Equal("TVA collectée", account.Label);
            Assert.True(account.IsVTAAccount);

            // Without a type argument, the same call returns name and value pairs that keep the
            // raw strings, so "0" stays a string.
            var parameters = DataSerializer.DeserializeItemFromCSV(columns, "706,Ventes,0", new[] { ',' });
            Assert.Equal(new[] { "numero", "Label", "IsVTAAccount" }, parameters.ConvertAll(x => x.Name));
            Assert.Equal(new object[] { "706", "Ventes", "0" }, parameters.ConvertAll(x => x.Value));

            // Attribute names match property names, and "true" and "10.5" are parsed into a bool
            // and a decimal.
            var node = DataSerializer.ParseXmlToNode("<AccountModel Numero=\"512\" IsContactAccount=\"true\" TotalD=\"10.5\" />");
            var fromXml = DataSerializer.DeserializeItemFromXml<AccountModel>(node);
            Assert.Equal("512", fromXml.Numero);
            Assert.True(fromXml.IsContactAccount);
            Assert.Equal(10.5m, fromXml.TotalD);

            var entry = new EntryModel { Id = Guid.NewGuid(), Name = "Achat", IsValid = true };
            // Copies the properties both types share into a new EntryWithTotalModel, so TotalD,
            // which EntryModel lacks, keeps its default of 0.
            var copy = DataSerializer.CopyObject<EntryWithTotalModel>(entry);
            Assert.Equal(entry.Id, copy.Id);
            Assert.Equal("Achat", copy.Name);
            Assert.True(copy.IsValid);
            Assert.Equal(0m, copy.TotalD);
        }
    }
}
