using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BralaNex.Comm;
using BralaNex.Gateway;
using BralaNex.Listen;
using Language;
using LicenseServerStandIn;
using Xunit;

namespace BralaNex.Tests
{
	[Collection("Controller stand-in")]
	public class CommFormsTests
	{
		static byte[] Bytes(int length, int seed)
		{
			byte[] b = new byte[length];
			for (int i = 0; i < length; i++)
			{
				b[i] = (byte)(seed + i * 7);
			}
			return b;
		}

		static Control Find(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0];
		}

		static void Click(Form form, string button)
		{
			((Button)Find(form, button)).PerformClick();
		}

		[Fact]
		public void LicenceFileSavesLoadsAndLooksUpByUniqueId()
		{
			byte[] uid1 = Bytes(12, 1), uid2 = Bytes(12, 50), uid3 = Bytes(12, 90);
			byte[] code1 = Bytes(256, 3), code2 = Bytes(256, 9);
			LicenseCodeClass lcs = new LicenseCodeClass();
			Assert.True(lcs.AddLicenseCode(uid1, code1));
			Assert.True(lcs.AddLicenseCode(uid2, new LicenseCodeDateTime(code2, new DateTime(2026, 3, 4, 5, 6, 7))));
			// A unique ID saved without a code takes its code later, once.
			Assert.True(lcs.AddUniqueId(uid3));
			Assert.False(lcs.AddUniqueId(uid3));
			Assert.Null(lcs.GetLicenseCode(uid3));
			// The same unique ID again is refused and keeps its code.
			Assert.False(lcs.AddLicenseCode(uid1, code2));
			string file = Path.GetTempFileName();
			try
			{
				Assert.True(lcs.Save(file));
				LicenseCodeClass loaded = new LicenseCodeClass(file);
				Assert.Null(loaded.LicenseMessage);
				Assert.Equal(code1, loaded.GetLicenseCode(uid1));
				Assert.Equal(code2, loaded.GetLicenseCode(uid2));
				Assert.Null(loaded.GetLicenseCode(uid3));
				Assert.Null(loaded.GetLicenseCode(Bytes(12, 200)));
				Assert.True(loaded.AddLicenseCode(uid3, code1));
				Assert.False(loaded.AddLicenseCode(uid3, code2));
				Assert.False(loaded.AddLicenseCode(uid2, code1));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void LicenceFileThatIsNoLcsIsRefusedAndAMissingOneIsEmpty()
		{
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, "C1 = C2 & C3\n");
				Assert.NotNull(new LicenseCodeClass(file).LicenseMessage);
				File.WriteAllText(file, "LCS 1\r\n0102,0304,\r\n");
				LicenseCodeClass broken = new LicenseCodeClass(file);
				Assert.NotNull(broken.LicenseMessage);
				Assert.Null(broken.GetLicenseCode(new byte[12]));
				File.Delete(file);
				LicenseCodeClass missing = new LicenseCodeClass(file);
				Assert.Null(missing.LicenseMessage);
				Assert.True(missing.AddLicenseCode(new byte[12], new byte[256]));
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// The network licence job (tsmLicenseNetWork): the controller's unique ID goes to the
		/// licence server named in licenseserver.ini; the stand-in server refuses and the job ends
		/// in that refusal, shown to the user, with nothing written.
		/// </summary>
		[Fact]
		public void NetworkLicenceEndsInTheServersRefusal()
		{
			string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, WebComm.SettingFile);
			using (LicenseServer server = new LicenseServer(0))
			using (CommRig rig = new CommRig())
			{
				File.WriteAllText(ini, "SERVER=http://127.0.0.1:" + server.Port.ToString() + "/\r\n");
				try
				{
					WebComm web = new WebComm(new ToolStripStatusLabel());
					rig.Ctl.SendWriteLicenseCode(web);
					rig.UntilStop();
					Assert.True(web.GotErrMessage);
					Assert.Null(web.LicenseCode);
					Assert.Contains(LicenseServer.Refusal, rig.Boxes[rig.Boxes.Count - 1]);
				}
				finally
				{
					File.Delete(ini);
				}
			}
		}

		/// <summary>
		/// Shows the form (which reads), waits for the read, edits, writes (the write's own
		/// message box), spoils the view, reads again and checks the edit came back.
		/// </summary>
		static void RoundTrip(CommRig rig, Form form, Func<string> shown, Action<string> edit, string spoiled, string value)
		{
			edit(spoiled);
			form.Show();
			rig.Until(() => shown() != spoiled && rig.Do == toDo.Stop);
			edit(value);
			int boxes = rig.Boxes.Count;
			Click(form, "btnWrite");
			rig.Until(() => rig.Boxes.Count > boxes);
			Assert.Equal(LangTools.GetString("sWriteComplete"), rig.Boxes[boxes]);
			edit(spoiled);
			Click(form, "btnRead");
			rig.Until(() => shown() != spoiled);
			Assert.Equal(value, shown());
			form.Hide();
		}

		[Fact]
		public void SettingFormsWriteAndReadBackThroughTheController()
		{
			using (CommRig rig = new CommRig())
			{
				NTC_Form ntc = new NTC_Form(rig.Ctl);
				DataGridView table = (DataGridView)Find(ntc, "dgvNTC");
				RoundTrip(rig, ntc, () => table.Rows[23].Cells[0].Value + "/" + table.Rows[23].Cells[1].Value,
					v => { table.Rows[23].Cells[0].Value = v.Split('/')[0]; table.Rows[23].Cells[1].Value = v.Split('/')[1]; },
					"x/x", "-12.5/100000");

				RF_Form rf = new RF_Form(rig.Ctl);
				DataGridView ids = (DataGridView)Find(rf, "dgvRF");
				RoundTrip(rig, rf, () => (string)ids.Rows[15].Cells[0].Value, v => ids.Rows[15].Cells[0].Value = v, "x", "4000000000");

				BACnet_Form bacnet = new BACnet_Form(rig.Ctl);
				Control name = Find(bacnet, "txtName"), instance = Find(bacnet, "txtInstance");
				RoundTrip(rig, bacnet, () => instance.Text + "/" + name.Text,
					v => { instance.Text = v.Split('/')[0]; name.Text = v.Split('/')[1]; }, "x/x", "4194302/AHU-3");

				// A value out of its range is refused by the form before anything is sent.
				ntc.Show();
				rig.UntilStop();
				table.Rows[0].Cells[0].Value = "4000";
				int boxes = rig.Boxes.Count;
				Click(ntc, "btnWrite");
				rig.Until(() => rig.Boxes.Count > boxes);
				Assert.Equal(toDo.Stop, rig.Do);
			}
		}

		[Fact]
		public void SettingWriteWithoutControllerEndsInTheWriteFailure()
		{
			using (CommRig rig = new CommRig())
			{
				rig.Set("_port", 1);
				RF_Form rf = new RF_Form(rig.Ctl);
				rf.Show();
				rig.UntilStop();
				Click(rf, "btnWrite");
				rig.Until(() => rig.Boxes.Contains(LangTools.GetString("sWriteFailure")));
				rf.Close();
			}
		}

		[Fact]
		public void TranslatorTableWritesAndReadsBackThroughTheGateway()
		{
			using (CommRig rig = new CommRig("Gateway"))
			using (FormModbusMaster master = new FormModbusMaster(rig.Ctl))
			{
				master.Show();
				DataGridView table = (DataGridView)Find(master, "dgvTable");
				string[][] rows = { new[] { "1", "0", "17", "3", "40001" }, new[] { "64", "63", "255", "5", "0" } };
				foreach (string[] row in rows)
				{
					table.Rows.Add(row);
				}
				Click(master, "btnWrite");
				rig.UntilStop();
				Assert.Equal(LangTools.GetString("sWriteComplete"), rig.Boxes[rig.Boxes.Count - 1]);
				Click(master, "btnRead");
				Assert.Equal(0, table.Rows.Count - 1);
				rig.Until(() => table.Rows.Count - 1 == rows.Length);
				for (int r = 0; r < rows.Length; r++)
				{
					for (int c = 0; c < rows[r].Length; c++)
					{
						Assert.Equal(rows[r][c], table.Rows[r].Cells[c].Value);
					}
				}

				// An empty table is written as such and reads back empty.
				table.Rows.Clear();
				Click(master, "btnWrite");
				rig.UntilStop();
				table.Rows.Add(rows[0]);
				Click(master, "btnRead");
				rig.Until(() => rig.Ctl.TranslatorFile != null);
				System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
				rig.Until(() => sw.ElapsedMilliseconds > 700);
				Assert.Equal(1, table.Rows.Count);
			}
		}

		/// <summary>
		/// Copy takes the current row as reference; Paste asks gwReferencePaste how each field
		/// moves and fills the selected rows: ++ adds k, +n adds n*k, -n subtracts n*k, =n sets n
		/// for the k-th row; the function code and unchecked fields are copied.
		/// </summary>
		[Fact]
		public void ReferencePasteFillsTheSelectedRows()
		{
			using (FormModbusMaster master = new FormModbusMaster(null))
			using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer())
			{
				master.Show();
				DataGridView table = (DataGridView)Find(master, "dgvTable");
				table.Rows.Add("1", "0", "1", "3", "100");
				table.Rows.Add("0", "0", "0", "0", "0");
				table.Rows.Add("0", "0", "0", "0", "0");
				table.Rows.Add("0", "0", "0", "0", "0");
				table.Rows.Add("7", "7", "7", "7", "7");
				table.CurrentCell = table.Rows[0].Cells[0];
				Click(master, "btnCopy");
				table.ClearSelection();
				table.Rows[1].Selected = true;
				table.Rows[2].Selected = true;
				table.Rows[3].Selected = true;
				table.Rows[5].Selected = true;
				answer.Interval = 50;
				answer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
					{
						if (f is gwReferencePaste)
						{
							answer.Stop();
							((CheckBox)Find(f, "chkUID")).Checked = true;
							((CheckBox)Find(f, "chkmReg")).Checked = true;
							((RadioButton)Find(f, "rdbmRegAdd")).Checked = true;
							((NumericUpDown)Find(f, "nudmReg")).Value = 2;
							((CheckBox)Find(f, "chkSlave")).Checked = true;
							((RadioButton)Find(f, "rdbSlaveEqu")).Checked = true;
							((NumericUpDown)Find(f, "nudSlave")).Value = 9;
							((CheckBox)Find(f, "chkReg")).Checked = true;
							((RadioButton)Find(f, "rdbRegSub")).Checked = true;
							((NumericUpDown)Find(f, "nudAddr")).Value = 60;
							((Button)Find(f, "btnOk")).PerformClick();
							return;
						}
					}
				};
				answer.Start();
				Click(master, "btnPaste");
				string[] expected = { "2,2,9,3,40", "3,4,9,3,0", "4,6,9,3,0" };
				for (int k = 0; k < expected.Length; k++)
				{
					string[] cells = new string[5];
					for (int c = 0; c < 5; c++)
					{
						cells[c] = (string)table.Rows[k + 1].Cells[c].Value;
					}
					// 100-2*60 and 100-3*60 are below 0 and are clamped.
					Assert.Equal(expected[k], string.Join(",", cells));
				}
				// A row not selected keeps its values; the new row stays empty.
				Assert.Equal("7", table.Rows[4].Cells[0].Value);
				Assert.Equal(6, table.Rows.Count);
			}
		}

		static InputRegister Enter(BralaNex.FunctionEnum.ParaRegister para, string text)
		{
			InputRegister inp = new InputRegister(para, "0");
			inp.Show();
			Find(inp, "txtValue").Text = text;
			Click(inp, "btnOk");
			Assert.Equal(DialogResult.Yes, inp.DialogResult);
			inp.Dispose();
			return inp;
		}

		/// <summary>
		/// The register dialog turns the text into the register's raw value by its format.
		/// </summary>
		[Fact]
		public void RegisterInputGivesTheRawValueOfEachFormat()
		{
			Assert.Equal(65534, Enter(BralaNex.FunctionEnum.ParaRegister.cHd4RegS16, "-2").U16Value);
			Assert.Equal(235, Enter(BralaNex.FunctionEnum.ParaRegister.cHd4RegD1, "23.5").U16Value);
			Assert.Equal(65301, Enter(BralaNex.FunctionEnum.ParaRegister.cHd4RegD2, "-2.35").U16Value);
			Assert.Equal(5025, Enter(BralaNex.FunctionEnum.ParaRegister.AOInputMode, "50.25").U16Value);
			Assert.Equal(4294967295u, Enter(BralaNex.FunctionEnum.ParaRegister.cHd4RegS32, "-1").U32Value);
			Assert.Equal(1.5f, Enter(BralaNex.FunctionEnum.ParaRegister.cHd4RegFloat, "1.5").FValue);
			Assert.True(Enter(BralaNex.FunctionEnum.ParaRegister.cHd4RegU16, "65535").Ok);
			// Out of the format's range, a fraction where whole numbers go, or no number: not Ok.
			Assert.False(Enter(BralaNex.FunctionEnum.ParaRegister.cHd4RegU16, "65536").Ok);
			Assert.False(Enter(BralaNex.FunctionEnum.ParaRegister.AOInputMode, "100.5").Ok);
			Assert.False(Enter(BralaNex.FunctionEnum.ParaRegister.cHd4RegU32, "1.5").Ok);
			Assert.False(Enter(BralaNex.FunctionEnum.ParaRegister.AOHzMode, "abc").Ok);
		}

		[Fact]
		public void GatewayStateTilesShowTheControllersState()
		{
			using (CommRig rig = new CommRig("Gateway"))
			using (gatewayStatusForm state = new gatewayStatusForm(rig.Ctl))
			{
				Control tiles = Find(state, "pnlTiles");
				Func<int, string> tile = i => Find(tiles.Controls[i], "lblStatus").Text;
				Assert.Equal("Wait", tile(0));
				state.Show();
				// The gateway answered slave 1 (the address box's 1): Ok; the others are idle.
				rig.Until(() => tile(0) == "GW" && tile(1) == "Idle");
				Assert.Equal("Idle", tile(63));
				state.Close();
				Assert.Equal(toDo.Stop, rig.Do);
			}
		}
	}
}
