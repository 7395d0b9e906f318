using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Committable;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class FileParserTests
    {
        [Fact]
        public void ParseFile_HandsEntriesOn_AndTheChainGivesTheFileBack()
        {
            var lines = new[] { "# roles", "", "r:admins:user:admin", "  ", "d:admins:All rights" };
            var path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            var seen = new List<string>();

            var chain = new FileParser(HtTokenizer.ParseLine).ParseFile(new ConfFile(path, false), line =>
            {
                // LineNumber is 1-based. Comment and blank lines are not handed on, and spaces
                // inside a field survive.
                seen.Add(line.LineNumber + "|" + line.Count + "|" + string.Join(",", line.AllElements));
                var block = new LiteralBlock();
                block.AddLine(line.Line);
                return block;
            });

            Assert.Equal(new[] { "3|4|r,admins,user,admin", "5|3|d,admins,All rights" }, seen);
            // The chain still gives back every line, comments and blanks included, in order.
            Assert.Equal(lines, chain.SelectMany(b => b.GetLines()));
        }
    }
}
