using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Visualization.Common;

namespace Visualization.BaseGUI.Tests
{
    [TestFixture]
    public class DatFileReadingTest
    {
        [Test]
        public void ProgressStaysInTheReadingBandUntilEveryVoxelIsRead()
        {
            var progress = new List<int>();
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            // Outside a running worker, ReportProgress calls the handler at once.
            worker.ProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);
            var file = new DatFile("DataFiles/cthead128x128x128.dat");
            Assert.IsTrue(file.ReadFromFile(worker));

            int voxels = 128 * 128 * 128;
            int readingReports = (voxels + 9999) / 10000;
            Assert.AreEqual(readingReports, progress.FindIndex(p => p >= 50));
            Assert.Greater(progress[readingReports - 1], 45);
            Assert.GreaterOrEqual(progress[progress.Count - 1], 97);
            CollectionAssert.IsOrdered(progress);
        }

        [Test]
        public void ATruncatedOrMissingFileIsRefused()
        {
            byte[] whole = File.ReadAllBytes("DataFiles/ball32.dat");
            File.WriteAllBytes("DataFiles/short.dat", new List<byte>(whole).GetRange(0, 1000).ToArray());

            Assert.IsFalse(new DatFile("DataFiles/short.dat").ReadFromFile());
            File.WriteAllBytes("DataFiles/three.dat", new byte[] { 1, 2, 3 });
            Assert.IsFalse(new DatFile("DataFiles/three.dat").ReadFromFile());
            Assert.IsFalse(new DatFile("DataFiles/missing.dat").ReadFromFile());
        }

        [Test]
        public void GradientsPointAlongTheDensityChangeAndFlatRegionsStayHalf()
        {
            var file = new DatFile("DataFiles/ball32.dat");
            Assert.IsTrue(file.ReadFromFile());
            // On the x axis through the centre, left of it, the density rises with x.
            int left = (15 * 32 + 15) * 32 + 5;
            Assert.AreEqual(1f, file.Gradients[left * 3], 0.01f);
            Assert.AreEqual(0.5f, file.Gradients[left * 3 + 1], 0.05f);
            // A corner lies outside the ball, where the density is 0 all around.
            CollectionAssert.AreEqual(new[] { 0.5f, 0.5f, 0.5f }, new[] { file.Gradients[0], file.Gradients[1], file.Gradients[2] });
        }

        [Test]
        public void VolumeDataColoursEachVoxelOfASmallVolumeByItsDensity()
        {
            TestVolume.Write("DataFiles/ball12.dat", 12);
            var file = new DatFile("DataFiles/ball12.dat");
            Assert.IsTrue(file.ReadFromFile());
            byte[] colours = file.VolumeData;

            Assert.AreEqual(12 * 12 * 12 * 4, colours.Length);
            // The corner lies outside the ball (density 0), the voxel by the centre inside it.
            CollectionAssert.AreEqual(new byte[] { 255, 0, 0, 255 }, colours.Take(4));
            int centre = (6 * 12 + 6) * 12 + 6;
            CollectionAssert.AreEqual(new byte[] { 0, 0, 255, 255 }, colours.Skip(centre * 4).Take(4));
        }

        [Test]
        public void AnEvenHistogramFillsEveryGroup()
        {
            // Every density from 0 to 4096 once, so all groups hold about the same count.
            var histogram = new Histogram(Enumerable.Range(0, 4097), 4096);
            histogram.CreateEqualGrouping(100);
            for (int i = 0; i < 100; i++)
                Assert.AreEqual(1f, histogram.GetHistValueForGroup(i), "group " + i);
        }
    }
}
