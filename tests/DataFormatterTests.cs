/*
 * Three xUnit cases for DataFormatter. A DataSet turned into bytes and back must keep its column
 * names, types, rows and nulls. A Uri column must be accepted when writing but refused when
 * reading. A file must come back as all its bytes, or as an empty array once it is gone.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using Updater;
using Xunit;

public class DataFormatterTests
{
    [Fact]
    public void DataSetComesBackFromBytes()
    {
        DataSet original = new DataSet();
        DataTable table = original.Tables.Add("People");
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Age", typeof(int));
        table.Columns.Add("Born", typeof(DateTime));
        table.Rows.Add("Ann", 30, new DateTime(1990, 5, 1));
        // DBNull in the int column checks that a null survives, and the time of day checks that
        // more than the date is kept.
        table.Rows.Add("Bob", DBNull.Value, new DateTime(2001, 12, 31, 23, 59, 0));

        DataTable back = DataFormatter.RetrieveDataSet(DataFormatter.GetBinaryFormatData(original)).Tables["People"];

        Assert.Equal(new[] { typeof(string), typeof(int), typeof(DateTime) },
            new[] { back.Columns[0].DataType, back.Columns[1].DataType, back.Columns[2].DataType });
        Assert.Equal(new[] { "Name", "Age", "Born" },
            new[] { back.Columns[0].ColumnName, back.Columns[1].ColumnName, back.Columns[2].ColumnName });
        Assert.Equal(2, back.Rows.Count);
        // Assert.Equal compares the two object arrays item by item, so each value must come back
        // equal.
        Assert.Equal(table.Rows[0].ItemArray, back.Rows[0].ItemArray);
        Assert.Equal(table.Rows[1].ItemArray, back.Rows[1].ItemArray);
        Assert.True(back.Rows[1].IsNull("Age"));
    }

    [Fact]
    public void TypeOutsideDataSetIsRefused()
    {
        DataSet original = new DataSet();
        DataTable table = original.Tables.Add("Links");
        table.Columns.Add("Link", typeof(Uri));
        table.Rows.Add(new Uri("http://localhost/"));

        // Only RetrieveDataSet is expected to throw, and its message must name System.Uri.
        byte[] data = DataFormatter.GetBinaryFormatData(original);

        SerializationException refused = Assert.Throws<SerializationException>(() => DataFormatter.RetrieveDataSet(data));
        Assert.Contains("System.Uri", refused.Message);
    }

    [Fact]
    public void FileIsReadWholeOrEmptyWhenMissing()
    {
        string path = Path.GetTempFileName();
        byte[] bytes = { 0, 1, 2, 255, 10, 13 };
        File.WriteAllBytes(path, bytes);
        try
        {
            Assert.Equal(bytes, DataFormatter.getBinaryFile(path));
        }
        finally
        {
            File.Delete(path);
        }
        // The file was deleted in the finally block, so this expects an empty array rather than an
        // exception.
        Assert.Empty(DataFormatter.getBinaryFile(path));
    }
}
