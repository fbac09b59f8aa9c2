using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using StringTable;
using Xunit;

namespace WpfApplication1.Tests
{
    /// <summary>
    /// WPF does not run here, so these tests check what the build gives the windows: every image
    /// they load and every file MainWindow opens, under the names the program computes.
    /// </summary>
    public class BuildOutputTests
    {
        // tests/bin/<Configuration>/net10.0/ → the repository root and the program's output folder.
        static readonly DirectoryInfo TestOutput = new DirectoryInfo(AppContext.BaseDirectory);
        static readonly string Root = TestOutput.Parent!.Parent!.Parent!.Parent!.FullName;
        static readonly string ProgramOutput = Path.Combine(Root, "src", "bin", TestOutput.Parent!.Name, "net48");
        static readonly string MainWindowCode = File.ReadAllText(Path.Combine(Root, "src", "MainWindow.cs"));

        static string Lookup(string offset) => StringLookup.CO8IeqmSDG(int.Parse(offset));

        static string[] Offsets(string pattern) =>
            Regex.Matches(MainWindowCode, pattern).Select(m => m.Groups[1].Value).Distinct().ToArray();

        [Fact]
        public void EveryImageTheWindowsLoadIsAResourceOfTheBuild()
        {
            var assembly = Assembly.LoadFile(Path.Combine(ProgramOutput, "WpfApplication1.exe"));
            using var stream = assembly.GetManifestResourceStream("WpfApplication1.g.resources")!;
            var keys = new ResourceReader(stream).Cast<DictionaryEntry>().Select(e => (string)e.Key).ToHashSet();

            var code = string.Concat(Directory.GetFiles(Path.Combine(Root, "src"), "*.cs").Select(File.ReadAllText));
            var xaml = string.Concat(Directory.GetFiles(Path.Combine(Root, "src"), "*.xaml").Select(File.ReadAllText));
            var uris = Regex.Matches(code, @"new Uri\((?:""([^""]+)""|StringTable\.StringLookup\.CO8IeqmSDG\((\d+)\)), UriKind\.Relative\)")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : Lookup(m.Groups[2].Value))
                .Concat(Regex.Matches(xaml, @"Source=""([^""]+)""").Select(m => m.Groups[1].Value))
                .Distinct().ToList();

            Assert.Contains("/Images/Groal travel2.png", uris);
            Assert.Contains(Lookup("2948"), uris);
            // A relative URI resolves against the application's root; the resource is named by that
            // path, escaped and lower-case, without the leading slash.
            var root = new Uri("http://application/");
            Assert.All(uris, uri => Assert.Contains(new Uri(root, uri).AbsolutePath.TrimStart('/').ToLowerInvariant(), keys));
        }

        [Fact]
        public void TheSoundsNarrationsAndPictureFolderThatMainWindowOpensAreInTheOutputFolder()
        {
            string InOutput(string offset) =>
                Path.GetFullPath(Path.Combine(ProgramOutput, Lookup(offset))).Replace(Lookup("2902"), Lookup("2908"));

            var soundPath = InOutput("2886");
            var extension = Lookup(Offsets(@"this\.currentSound \+ StringTable\.StringLookup\.CO8IeqmSDG\((\d+)\)").Single());
            var sounds = Offsets(@"new SoundPlayer\(this\.soundPath \+ StringTable\.StringLookup\.CO8IeqmSDG\((\d+)\)\)")
                .Select(offset => soundPath + Lookup(offset))
                .Concat(Offsets(@"this\.currentSound = StringTable\.StringLookup\.CO8IeqmSDG\((\d+)\)")
                    .Select(offset => soundPath + Lookup(offset) + extension))
                .ToList();

            Assert.Equal(3 + 6, sounds.Count);
            Assert.All(sounds, sound =>
            {
                Assert.True(File.Exists(sound), sound + " is missing");
                var header = File.ReadAllBytes(sound);
                // SoundPlayer plays a RIFF/WAVE file whose fmt chunk says PCM (format 1).
                Assert.Equal("RIFF", Encoding.ASCII.GetString(header, 0, 4));
                Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(header, 8, 8));
                Assert.Equal(1, BitConverter.ToInt16(header, 20));
            });
            // Directory.GetFiles throws in MainWindow's constructor when the picture folder is missing.
            Assert.NotEmpty(Directory.GetFiles(InOutput("2914")));
        }
    }
}
