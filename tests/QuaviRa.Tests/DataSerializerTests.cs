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
            var entry = new EntryModel { Id = Guid.NewGuid(), EntryDate = new DateTime(2026, 3, 4, 5, 6, 7), Name = "Vente", IsValid = true, GuideId = null };
            var xml = DataSerializer.SerializeList(new List<object> { entry }, typeof(EntryModel));

            var back = DataSerializer.DeserializeData<EntryModel>(xml);

            var item = Assert.Single(back);
            Assert.Equal(entry.Id, item.Id);
            Assert.Equal(entry.EntryDate, item.EntryDate);
            Assert.Equal("Vente", item.Name);
            Assert.True(item.IsValid);
            Assert.Null(item.GuideId);
        }
    }
}
