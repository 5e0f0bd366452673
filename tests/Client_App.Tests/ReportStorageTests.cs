/*
 * Runs every call of the report essence against a new empty database and reads results back
 * through a second DBModel on the same file, so the update and delete are checked as stored and
 * not only as held by the first context.
 */
using System.Linq;
using System.Threading.Tasks;
using Client_App.DBAPIFactory;
using Models.Collections;
using Models.DBRealization;
using Xunit;

namespace Client_App.Tests
{
    public class ReportStorageTests
    {
        [Fact]
        public async Task StoresReportsThroughEssenceMethods()
        {
            var reports = EssenceMethods.ReportEssence;
            var first = new Report { Number = "R-1" };
            await using (var db = TestDb.Create(out var path, sample: false))
            {
                Assert.True(await reports.AddItemAsync(db, first));
                Assert.True(await reports.AddRangeAsync(db, new[] { new Report { Number = "R-2" }, new Report { Number = "R-3" } }));
                Assert.Equal(new[] { "R-1", "R-2", "R-3" }, (await reports.GetCollectionAsync(db)).Select(x => x.Number));
                // The first context is expected to return the very instance it added, not a new
                // object with equal values.
                Assert.Same(first, await reports.GetItemAsync(db, first));
                first.DocName = "Changed";
                await reports.UpdateItemAsync(db, first);
                await using var other = new DBModel(path);
                var stored = await reports.GetItemAsync(other, new Report { Id = first.Id });
                Assert.Equal("Changed", stored.DocName);
                Assert.True(await reports.ExistItemAsync(other, stored));
                // Id 99 stands for a report that was never added, for which ExistItemAsync gives
                // false and GetItemAsync gives null.
                Assert.False(await reports.ExistItemAsync(other, new Report { Id = 99 }));
                Assert.Null(await reports.GetItemAsync(other, new Report { Id = 99 }));
                Assert.True(await reports.DeleteItemAsync(other, stored));
                Assert.Equal(new[] { "R-2", "R-3" }, (await reports.GetCollectionAsync(other)).Select(x => x.Number));
            }
        }
    }
}
