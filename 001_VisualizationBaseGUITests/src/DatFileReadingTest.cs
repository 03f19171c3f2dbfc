using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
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
    }
}
