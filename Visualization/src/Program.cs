/*
 * Builds the main frame, attaches its controller and runs the message loop.
 */
using System;
using System.Windows.Forms;

namespace Visualization {
	static class Program {
		[STAThread]
		static void Main() {
			VisLUFrame frame = new VisLUFrame();
			new VisLUFrameController(frame);
			Application.Run(frame);
		}
	}
}
