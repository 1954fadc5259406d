/*
 * Implements the Visio event callback interface on a COM-visible class. Each callback shows a
 * message box, and shows a second one when the event code is 801. Any exception is reported in a
 * message box.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Visio;

namespace iValidator {

    [ComVisible(true)]
    public class EventSinkHandler : IVisEventProc {

        object IVisEventProc.VisEventProc(short eventCode, object source, int eventID, int eventSeqNum, object subject, object moreInfo) {

            try {
				System.Windows.Forms.MessageBox.Show("here 1");

				if (eventCode == 801) {
					System.Windows.Forms.MessageBox.Show("here 2");
				}

			} catch (System.Exception ex) {
				System.Windows.Forms.MessageBox.Show("Exception in IVisEventProc.VisEventProc: " + ex.Message);
			}

			// Returns null for every event.
			return null;
        }
    }
}
