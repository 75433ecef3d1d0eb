using System;
using System.Drawing;
using System.Windows.Forms;
using BralaNex.IO;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// The gateway state: one gwstate tile per slave address 1..SystemRegister.GwStateCount,
	/// refreshed twice a second from CommControl.GwState (reading it keeps CommControl polling
	/// the gateway; closing the form stops the polling).
	/// </summary>
	public class gatewayStatusForm : Form
	{
		private CommControl commctl;
		private gwstate[] tiles = new gwstate[SystemRegister.GwStateCount];
		private Timer timer1 = new Timer();

		public gatewayStatusForm(CommControl commctl)
		{
			this.commctl = commctl;
			Text = LangTools.GetString("sGatewayState");
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			FlowLayoutPanel pnl = new FlowLayoutPanel();
			pnl.Name = "pnlTiles";
			pnl.Dock = DockStyle.Fill;
			pnl.AutoScroll = true;
			for (int i = 0; i < tiles.Length; i++)
			{
				tiles[i] = new gwstate();
				tiles[i].ID = (byte)(i + 1);
				tiles[i].Margin = new Padding(2);
				pnl.Controls.Add(tiles[i]);
			}
			Controls.Add(pnl);
			timer1.Interval = 500;
			timer1.Tick += new EventHandler(timer1_Tick);
		}

		/// <summary>
		/// Eight tiles a row, at the size the tiles took once scaled.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ClientSize = new Size(8 * (tiles[0].Width + 4) + SystemInformation.VerticalScrollBarWidth + 4, 8 * (tiles[0].Height + 4) + 4);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			timer1_Tick(null, null);
			timer1.Start();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			timer1.Stop();
			if (commctl != null)
			{
				commctl.GwState = null;
			}
			base.OnFormClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timer1.Dispose();
			}
			base.Dispose(disposing);
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			if (commctl == null)
			{
				return;
			}
			ushort[] state = commctl.GwState;
			if (state == null)
			{
				return;
			}
			for (int i = 0; i < tiles.Length && i < state.Length; i++)
			{
				tiles[i].status = state[i];
			}
		}
	}
}
