/*
 * Round-trips a TransferFunction through XML and checks what comes back. One test calls
 * XmlSerializer directly, one uses the Save / LoadTransferFunction pair, and one feeds
 * LoadTransferFunction bad files and checks that it returns false with a reason. Files are written
 * to and read from the working directory, and each test uses its own file names.
 */
using System;
using System.Xml.Serialization;
using NUnit.Framework;
using System.IO;
using Visulaization.BaseGUI;

namespace Visualization.BaseGUI.Tests
{
    [TestFixture]
    public class SerializationTest
    {
        [Test]
        public void TestTransferFunctSerialization()
        {
            TransferFunction writeFunct = new TransferFunction();
            // Point converts implicitly to PointF; the three points are given in no particular x
            // order.
            writeFunct.Add((System.Drawing.PointF)new System.Drawing.Point(23, 23), System.Drawing.Color.DarkSlateBlue);
            writeFunct.Add((System.Drawing.PointF)new System.Drawing.Point(1, 1), System.Drawing.Color.LightSeaGreen);
            writeFunct.Add((System.Drawing.PointF)new System.Drawing.Point(10, 20), System.Drawing.Color.DimGray);

            var funcSerializer = new XmlSerializer(typeof(TransferFunction));
            var writer = new StreamWriter("func.xml");
            funcSerializer.Serialize(writer, writeFunct);
            // Closing flushes the StreamWriter's buffer; reading the same file before this could
            // see incomplete XML.
            writer.Close();

            TransferFunction readFunct;
            var reader = new StreamReader("func.xml");
            readFunct = (TransferFunction)funcSerializer.Deserialize(reader);
            reader.Close();

            // readFunct is a separate instance, so this only passes if TransferFunction.Equals
            // compares contents rather than references.
            bool test = writeFunct.Equals(readFunct);
            Assert.IsTrue(test);
        }

        [Test]
        public void TestTransferFunctSerialization2()
        {
            TransferFunction writeFunct = new TransferFunction();
            writeFunct.Add((System.Drawing.PointF)new System.Drawing.Point(100, 70), System.Drawing.Color.DarkSlateBlue);
            writeFunct.Add((System.Drawing.PointF)new System.Drawing.Point(1, 1), System.Drawing.Color.LightSeaGreen);
            writeFunct.Add((System.Drawing.PointF)new System.Drawing.Point(50, 80), System.Drawing.Color.DimGray);
            Assert.IsTrue(writeFunct.Save("func2.xml"));

            TransferFunction readFunct;
            // A ref argument must be definitely assigned before the call, hence the empty initial
            // value.
            string errorMsg = "";
            bool test = TransferFunction.LoadTransferFunction("func2.xml", out readFunct, ref errorMsg);
            Assert.IsTrue(test);
            test = writeFunct.Equals(readFunct);
            Assert.IsTrue(test);
        }

        [Test]
        public void AFileThatIsNotATransferFunctionIsRefusedWithItsReason()
        {
            TransferFunction readFunct;
            string errorMsg = "";
            // Plain text that is not XML at all.
            File.WriteAllText("notxml.xml", "this is no transfer function");
            Assert.IsFalse(TransferFunction.LoadTransferFunction("notxml.xml", out readFunct, ref errorMsg));
            // The message must be non-empty and must differ from the wording used for well-formed
            // but invalid content, so the two failure cases report distinct reasons.
            StringAssert.DoesNotContain("valid TransferFunction", errorMsg);
            Assert.IsNotEmpty(errorMsg);

            // Well-formed, but with a point and no colour for it.
            File.WriteAllText("uneven.xml", "<transferFunction><Points><PointF><X>0.5</X><Y>0.5</Y></PointF></Points></transferFunction>");
            Assert.IsFalse(TransferFunction.LoadTransferFunction("uneven.xml", out readFunct, ref errorMsg));
            // errorMsg is reused from the first case, so this exact match also confirms that the
            // second call overwrites it.
            Assert.AreEqual("The loaded file does not contain a valid TransferFunction.", errorMsg);
        }
    }
}
