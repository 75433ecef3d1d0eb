/*
 * Handles the network side of the controller panel: finding controllers over UDP by IP or name,
 * keeping them in a list stored in the tscbDDC32e combo's Tag, and validating and writing a
 * selected controller's network or MAC settings. Lookups go through FindDDC32e into toFindDDC32e,
 * which updates that list and the combo, and the write and restart handlers map the combo's
 * current text back to a list entry with FindDDCByName. The text "editmode" in the IP box switches
 * the panel between network editing and MAC editing. The register and coil handlers label tree
 * nodes in blocks of eight and set the numeric input ranges.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BralaNex.UcpClient;
using BralaNex.Gateway;
using Language;

namespace BralaNex.Comm {
    public partial class CommControl : UserControl {

        /// <summary>
        /// Looks in the cached list by NAME and selects by Description. An unknown name falls back
        /// to a network query by name.
        /// </summary>
        public void SelectDDC32e(string name) {
            // The cached list exists only once a lookup has stored one in Tag; without it, or
            // without a NAME match, the search goes to the network.
            if (tscbDDC32e.Tag is List<DDC32eFinder>) {
                var list = (List<DDC32eFinder>)tscbDDC32e.Tag;
                for (int i = 0; i < list.Count; i++)
                    if (list[i].NAME == name) {
                        tscbDDC32e.SelectedItem = list[i].Description;
                        return;
                    }
            }
            // The network result passes through toFindDDC32e, so a found controller is added or
            // replaced in the list and then selected.
            FindDDC32e(name, true);
        }

        public void FindDDC32e(string ip) {
            FindDDC32e(ip, false);
        }

        public void FindDDC32e(string ip, bool forName) {
            // A short-lived UDP client is opened for this one query and disposed when the message,
            // if any, has been shown.
            using (ezUdpClient client = new ezUdpClient()) {
                DDC32eFinder DDC = null;
                if (forName)
                    DDC = client.askWhoIsName(ip);
                else
                    DDC = client.askWhoIsIP(ip);
                // toFindDDC32e returns false only for a null finder, so the message appears only
                // when the query returned nothing.
                if (!toFindDDC32e(DDC) && !toFindDDC32e(DDC)) {
                    if (forName)
                        MessageBox.Show("No DDC32e named " + ip, LangTools.GetString("sMessage"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                        MessageBox.Show("No DDC32e @" + ip, LangTools.GetString("sMessage"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        
        /// <summary>
        /// Controllers are kept unique by Hostname. A known one is replaced in place and keeps its
        /// position (its rows take its new description), while a new one is appended.
        /// </summary>
        public bool toFindDDC32e(DDC32eFinder ddc) {
            // Every non-null finder ends up in the list and selected; only null gives false and
            // leaves the combo untouched.
            if (ddc != null) {

                List<DDC32eFinder> list;
                if (tscbDDC32e.Tag is List<DDC32eFinder>) {
                    list = (List<DDC32eFinder>)tscbDDC32e.Tag;
                    for (int i = 0; i < list.Count; i++) {
                        if (list[i].Hostname == ddc.Hostname) {
                            // The row is looked up by the old Description before list[i] is
                            // overwritten, so it is still found when the description changes; the
                            // second combo's row at the same index is updated too, which relies on
                            // both combos listing items in the same order.
                            int row = tscbDDC32e.Items.IndexOf(list[i].Description);
                            if (row >= 0)
                                tscbDDC32e.Items[row] = tscbDDC32e1.Items[row] = ddc.Description;
                            list[i] = ddc;
                            if (i < tscbDDC32e.Items.Count)
                                tscbDDC32e.SelectedItem = ddc.Description;
                            return true;
                        }
                    }
                    // A hostname not yet in the list is appended; the Tag assignment below matters
                    // mainly for the new-list branch, and after the rebuild the last combo row is
                    // selected.
                    list.Add(ddc);
                } else {
                    list = new List<DDC32eFinder>();
                    list.Add(ddc);
                }
                tscbDDC32e.Tag = list;
                UpdateDDC32eList();
                tscbDDC32e.SelectedIndex = tscbDDC32e.Items.Count - 1;
                return true;
            }
            return false;
        }

        private void cmbRegStart_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Each tree node stands for eight addresses. For example, with gateway mode off and
            // normalRegisterStart at 100, node 2 gets l = 116 and reads "116~123"; in gateway mode
            // the start is ignored and node 2 reads "16~23".
            for (int i = 0; i < trvRegister.Nodes.Count; i++) {
                int l;
                if (normalRegisterGatewayMode)
                    l = i * 8;
                else
                    l = normalRegisterStart + i * 8;
                trvRegister.Nodes[i].Text = l.ToString() + "~" + (l + 7).ToString();
            }
            // The input range is 0..62 in gateway mode, otherwise the start plus 0..62, e.g.
            // 100..162 for a start of 100.
            if (normalRegisterGatewayMode) {
                numRegister.Maximum = 62;
                numRegister.Minimum = 0;
            } else {
                numRegister.Maximum = normalRegisterStart + 62;
                numRegister.Minimum = normalRegisterStart;
            }

        }

        private void cmbCoilStart_SelectedIndexChanged(object sender, System.EventArgs e) {
            for (int i = 0; i < trvCoil.Nodes.Count; i++) {
                int l;
                if (normalCoilGatewayMode)
                    l = i * 8;
                else
                    l = normalCoilStart + i * 8;
                trvCoil.Nodes[i].Text = l.ToString() + "~" + (l + 7).ToString();
            }
            // Unlike registers, coils allow 0..63 in gateway mode but only start..start+48
            // otherwise.
            if (normalCoilGatewayMode) {
                numCoilU16.Maximum = 63;
                numCoilU16.Minimum = 0;
            } else {
                numCoilU16.Maximum = normalCoilStart + 48;
                numCoilU16.Minimum = normalCoilStart;
            }
        }

        private void txtIP_TextChanged(object sender, System.EventArgs e) {
            // Typing "editmode" hides the network panel and relabels the name box as MAC;
            // btnWrite_Click picks its branch from pnlEditMode.Visible, so the two must stay in
            // step.
            pnlEditMode.Visible = txtIP.Text != "editmode";
            chkDHCP.Visible = txtIP.Text != "editmode" && !isVirtualDDCMode;
            if (txtIP.Text == "editmode") {
                lblName.Text = "MAC";
                btnWrite.Enabled = false;
            } else {
                lblName.Text = "Name";
                btnWrite.Enabled = true;
                // In virtual mode, the address boxes are locked while the IP reads 127.0.0.1.
                if (isVirtualDDCMode) {
                    txtIP.Enabled = txtIP.Text != "127.0.0.1";
                    txtMask.Enabled = txtIP.Enabled;
                    txtgateway.Enabled = txtIP.Enabled;
                } else {
                    txtIP.Enabled = true;
                    txtMask.Enabled = true;
                    txtgateway.Enabled = true;
                }
            }
        }
        private void Config_ValueChanged(object sender, System.EventArgs e) {
            // Any config edit re-enables Write, which btnWrite_Click disables again after each
            // attempt.
            btnWrite.Enabled = true;
        }

        private byte[] toIp(string sIP) {
            var str_arr = sIP.Split('.');
            if (str_arr.Length != 4)
                return null;
            var ip_arr = new byte[4];
            for (var i = 0; i < 4; i++)
                if (!byte.TryParse(str_arr[i], out ip_arr[i]))
                    return null;
            return ip_arr;
        }

        private bool ValidSubnetMask(byte[] msk) {
            if (msk == null || msk.Length != 4)
                return false;
            uint mask = (((uint)msk[0]) << 24) + (((uint)msk[1]) << 16) + (((uint)msk[2]) << 8) + msk[3];
            if (mask == 0)
                return false;
            // 确定某数是否为有效子网掩码：只要它的二进制全为一，然后全为0即可
            for (int i = 31; i > 0; i--)
                if (0 == (mask & (1 << i)) && (mask & (1 << (i - 1))) > 0)
                    return false;
            return true;
        }

        private byte[] toMAC(string sMAC) {
            // Expects six dot-separated hex parts, such as "00.1A.2B.3C.4D.5E"; colons or dashes
            // give one part and null, and any part that fails to parse also gives null.
            var str_arr = sMAC.Split('.');
            if (str_arr.Length != 6)
                return null;
            var mac_arr = new byte[6];
            for (var i = 0; i < 6; i++) {
                try {
                    mac_arr[i] = byte.Parse(str_arr[i], System.Globalization.NumberStyles.HexNumber);
                } catch {
                    return null;
                }
            }
            return mac_arr;
        }

        private bool NameCharInvalid(char theChar) {
            // These characters lie inside the '-'..'~' range that NameInvalid accepts, so they are
            // rejected here separately.
            string list = @"/:;<=>?@[]\^'{}|";
            for (int i = 0; i < list.Length; i++)
                if (theChar == list[i])
                    return true;
            return false;
        }
         
        private bool NameInvalid(string name) {
            // Trimmed length must be 2..30, and every character must be '#' or in '-'..'~' and not
            // in NameCharInvalid's list: "Room 1" fails on the space, while "AB#1" passes.
            name = name.Trim();
            if (name.Length < 2 || name.Length > 30)
                return true;
            for (int i = 0; i < name.Length; i++)
                if (name[i] != '#')
                    if (name[i] < '-' || name[i] > '~' || NameCharInvalid(name[i]))
                        return true;
            return false;
        }

        private bool checkGateway(byte[] ip, byte[] msk, byte[] gw) {
            return ip != null && ip.Length == 4
                && msk != null && msk.Length == 4
                && gw != null && gw.Length == 4
                && ((ip[0] & msk[0]) == (gw[0] & msk[0])
                    && (ip[1] & msk[1]) == (gw[1] & msk[1])
                    && (ip[2] & msk[2]) == (gw[2] & msk[2])
                    && (ip[3] & msk[3]) == (gw[3] & msk[3]));
        }

        /// <summary>
        /// Matches the combo text against Description and returns null when nothing matches.
        /// </summary>
        private BralaNex.UcpClient.DDC32eFinder FindDDCByName(List<BralaNex.UcpClient.DDC32eFinder> lstddc32, string name) {
            // If descriptions repeat, the first match wins; a null list or no match gives null.
            if (lstddc32 != null)
                foreach (var finder in lstddc32) {
                    if (finder.Description == name)
                        return finder;
                }
            return null;
        }

        private void btnWrite_Click(object sender, System.EventArgs e) {
            // Nothing happens without a selected row and a controller list in Tag.
            if (tscbDDC32e.SelectedIndex >= 0) {
                var tag = tscbDDC32e.Tag as List<BralaNex.UcpClient.DDC32eFinder>;
                if (tag != null) {
                    if (pnlEditMode.Visible) {
                        var ip = toIp(txtIP.Text);
                        var msk = toIp(txtMask.Text);
                        var gw = toIp(txtgateway.Text);
                        string name = txtName.Text;
                        // Checks run in order and only the first failure's message is shown.
                        if (NameInvalid(name)) {
                            MessageBox.Show("Name Error", LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } else if (ip == null) {
                            MessageBox.Show("IP Address Error", LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } else if (!ValidSubnetMask(msk)) {
                            MessageBox.Show("Subnet Mask Error", LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } else if (!checkGateway(ip, msk, gw)) {
                            MessageBox.Show("Gateway Error", LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } else {
                            using (ezUdpClient client = new ezUdpClient()) {
                                // The target is resolved from the combo's current text; the port
                                // is cast to ushort and chkDHCP is sent along with the addresses.
                                // On success getHostname is called.
                                if (client.WriteNTConfig(FindDDCByName(tag, tscbDDC32e.Text), ip, msk, gw, (ushort)numTcpPort.Value, name, chkDHCP.Checked)) {
                                    MessageBox.Show(LangTools.GetString("sWriteComplete"), LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    getHostname();
                                } else
                                    MessageBox.Show(LangTools.GetString("sWriteFailure"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    } else {
                        var mac = toMAC(txtName.Text);
                        if (mac == null) {
                            MessageBox.Show("MAC Error", LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } else {
                            using (ezUdpClient client = new ezUdpClient()) {
                                if (client.WriteHWConfig(FindDDCByName(tag, tscbDDC32e.Text), mac)) {
                                    MessageBox.Show(LangTools.GetString("sWriteComplete"), LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    getHostname();
                                } else
                                    MessageBox.Show(LangTools.GetString("sWriteFailure"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    // Write is disabled after any attempt, including a failed validation, until
                    // Config_ValueChanged re-enables it.
                    btnWrite.Enabled = false;
                }
            }
        }

        private void btnRestart_Click(object sender, EventArgs e) {
            if (tscbDDC32e.SelectedIndex >= 0) {
                var tag = tscbDDC32e.Tag as List<BralaNex.UcpClient.DDC32eFinder>;
                if (tag != null) {
                    using (ezUdpClient client = new ezUdpClient()) {
                        // WriteRestart's return value is shown as the message text under the
                        // "complete" caption.
                        MessageBox.Show(client.WriteRestart(FindDDCByName(tag, tscbDDC32e.Text)), LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        private void tsnAddr_ValueChanged(object sender, EventArgs e) {
            // Subscribers get the new address as the sender with null event arguments, before
            // refresh runs.
            if (SelEvent!=null) 
                SelEvent(tsnAddr.Value, null);
            refresh();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // The components container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
