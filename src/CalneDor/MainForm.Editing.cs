/*
 * Holds the main form's editing handlers. ControlStateChange switches the ECU tools, menus and
 * connect button between connected and disconnected states, and copies that state into the static
 * MainForm.isECUConnected flag. Context-menu clicks and grid hotkeys find the DataGridView being
 * acted on and pass it, with an operation kind, to a modal ContextForm or to
 * setDataGridHotKeyUpdate. Opening and saving go through Dx.SDK.ECUData: populateReadData fills
 * the tables after a successful load, GetAllDataFromUI gathers them before a save, and failures
 * are reported on the status bar. The validating handlers parse the pending text of a grid cell or
 * text box, check an inclusive range and cancel the event to keep the user in the editor, while
 * the CellEndEdit handlers clear the row error text once editing ends.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace CalneDor
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both branches write the same controls, the same static flag and the button caption, so a
		/// control added to one branch must also go in the other, or it stays stuck in its last
		/// state. Flipping the caption lets one button serve as both connect and disconnect.
		/// </summary>
		void ControlStateChange(Boolean enabled)
		{
			if (enabled)
			{
				toolStripProgressBar.Enabled = true;
				toolstripRealtime.Enabled = true;
				this.toolRecv.Enabled = true;
				this.toolSend.Enabled = true;
				// Static, so the connection flag is shared by every MainForm instance and can be
				// read without a form reference; in this file it changes only together with the
				// controls here.
				MainForm.isECUConnected = true;
				btnFirmwareUpgrade.Enabled = true;
				btnAutoCalibrate.Enabled = true;
				toolBurn.Enabled = true;
				this.toolPassword.Enabled = true;
				this.toolAux1.Enabled = true;
				this.toolAux2.Enabled = true;
				this.toolSendConfig.Enabled = true;
				this.toolRecvConfig.Enabled = true;
				this.sendToolStripMenuItem.Enabled = true;
				this.burnToolStripMenuItem.Enabled = true;
				this.receiveToolStripMenuItem.Enabled = true;
				this.btnConnect.Text = "Disconnect";
			}
			else
			{
				toolStripProgressBar.Enabled = false;
				toolstripRealtime.Enabled = false;
				this.toolRecv.Enabled = false;
				this.toolSend.Enabled = false;
				MainForm.isECUConnected = false;
				btnFirmwareUpgrade.Enabled = false;
				btnAutoCalibrate.Enabled = false;
				toolBurn.Enabled = false;
				this.toolPassword.Enabled = false;
				this.toolAux1.Enabled = false;
				this.toolAux2.Enabled = false;
				this.toolSendConfig.Enabled = false;
				this.toolRecvConfig.Enabled = false;
				this.sendToolStripMenuItem.Enabled = false;
				this.burnToolStripMenuItem.Enabled = false;
				this.receiveToolStripMenuItem.Enabled = false;
				this.btnConnect.Text = "Connect";
			}
		}

		/// <summary>
		/// Finds the target grid through the sender, its owning ContextMenuStrip and that strip's
		/// SourceControl, which is the control the menu was opened on, so one handler serves any
		/// grid wired to the menu. The direct casts throw InvalidCastException if the item's Owner
		/// is not a ContextMenuStrip or the menu was opened on something other than a DataGridView.
		/// ShowDialog blocks until the ContextForm closes, and the ContextType passed here is the
		/// only difference from the neighbouring handlers.
		/// </summary>
		private void increaseByPercentToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.IncreasePercent, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Same grid lookup as the increase-by-percent handler; opens the dialog in DecreasePercent
		/// mode.
		/// </summary>
		private void decreaseByPercentToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.DecreasePercent, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Same grid lookup; opens the dialog in SetFixed mode.
		/// </summary>
		private void setValueToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.SetFixed, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Same grid lookup; opens the dialog in IncreaseValue mode.
		/// </summary>
		private void increaseByValueToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.IncreaseValue, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Same grid lookup; opens the dialog in DecreaseValue mode.
		/// </summary>
		private void decreaseByValueToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.DecreaseValue, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Logs the click at debug level, then rebuilds the port list through populateComPorts.
		/// </summary>
		private void btnRefreshPorts_Click_1(object sender, EventArgs e)
		{
			logger.Debug("Clicked Refresh button");
			this.populateComPorts();
		}

		/// <summary>
		/// Behaves exactly like increaseByPercentToolStripMenuItem_Click_1. Because the grid comes
		/// from the menu's SourceControl, the result depends only on which grid the menu was opened
		/// on, not on which of the two handlers fired.
		/// </summary>
		private void increaseByPercentToolStripMenuItem1_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.IncreasePercent, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Duplicate of the first decrease-by-percent handler, using the same SourceControl lookup.
		/// </summary>
		private void decreaseByPercentToolStripMenuItem1_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.DecreasePercent, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Duplicate of the first set-value handler, passing SetFixed.
		/// </summary>
		private void setValueToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.SetFixed, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Duplicate of the first increase-by-value handler.
		/// </summary>
		private void increaseByValueToolStripMenuItem1_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.IncreaseValue, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Duplicate of the first decrease-by-value handler.
		/// </summary>
		private void decreaseByValueToolStripMenuItem1_Click_1(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
			DataGridView grid = (DataGridView)menu.SourceControl;

			ContextForm form = new ContextForm(ContextType.DecreaseValue, grid);
			form.ShowDialog();
		}

		/// <summary>
		/// Delegates to OpenMapMethod, which holds the open logic and its error handling.
		/// </summary>
		private void openToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			this.OpenMapMethod();
		}

		/// <summary>
		/// Opens a map file and loads it into every table. The status bar reports a loader that
		/// returns false or throws.
		/// </summary>
		void OpenMapMethod()
		{
			// A failure from the dialog, a loader or populateReadData is logged here and shown
			// on the status bar like a loader that returns false.
			try
			{
				// If the dialog is cancelled, nothing else in the try block runs and the tables
				// and flags stay unchanged.
				DialogResult result = this.openFileDialog1.ShowDialog();
				if (result == System.Windows.Forms.DialogResult.OK)
				{
					// Set only after the user confirms a file and before either loader runs; this
					// method never clears it, so it stays true even when loading fails.
					MainForm.readingFromECU = true;
					string path = this.openFileDialog1.FileName;
					// A fresh ECUData is created for each open, so a failed load is simply
					// discarded.
					Dx.SDK.ECUData data = new Dx.SDK.ECUData();
					// The extension test is case-sensitive after trimming: "tune.map" goes to
					// LoadOldSystemFile, while "TUNE.MAP" and every other name go to LoadFromFile.
					if (this.openFileDialog1.FileName.Trim().EndsWith(".map"))
					{
						if (data.LoadOldSystemFile(path))
						{
							// The tables are repopulated only after the loader reports success; a
							// loader that returns false shows the error text and leaves the grids
							// as they were.
							this.populateReadData(data);
							this.setStatusBarMsg("File opened!!", false);
						}
						else
						{
							this.setStatusBarMsg("Error reading file!!", true);
						}
					}
					else
					{
						if (data.LoadFromFile(path))
						{
							this.populateReadData(data);
							this.setStatusBarMsg("File opened!!", false);
						}
						else
						{
							this.setStatusBarMsg("Error reading file!!", true);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Logging is guarded by IsErrorEnabled, but the status message below is shown at
				// any log level.
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in open file", ex);
				}
				this.setStatusBarMsg("Error reading file!!", true);
			}
		}

		private void saveAsToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			try
			{
				// As with opening, a cancelled dialog does nothing.
				DialogResult result = this.saveFileDialog1.ShowDialog();
				if (result == System.Windows.Forms.DialogResult.OK)
				{
					string path = this.saveFileDialog1.FileName;
					// Collects the current table and field contents into an ECUData before
					// anything is written.
					var data = this.GetAllDataFromUI();
					// A false return and an exception produce different status texts, "Save
					// failed!!" and "Error Saving file!!", so the user can tell a writer that
					// refused from one that threw; only the exception is logged.
					if (data.SaveToFile(path))
					{
						this.setStatusBarMsg("Saved to file!!", false);
					}
					else
					{
						this.setStatusBarMsg("Save failed!!", true);
					}
				}
			}
			catch (Exception ex)
			{
				// Unlike OpenMapMethod, this handler updates the status bar before it logs the
				// error.
				this.setStatusBarMsg("Error Saving file!!", true);
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in save as file", ex);
				}
			}
		}

		/// <summary>
		/// Reads EditedFormattedValue, the text being typed, because the cell's Value has not been
		/// updated yet while CellValidating runs. Setting e.Cancel keeps the cell in edit mode so
		/// the text can be corrected. decimal.TryParse follows the current culture, so the accepted
		/// decimal separator depends on system settings.
		/// </summary>
		private void dgFuel11Grid_CellValidating_1(object sender, DataGridViewCellValidatingEventArgs e)
		{
			decimal newData = 0;
			if (!decimal.TryParse(this.dgFuel11Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newData))
			{
				e.Cancel = true;
				SYVERIO.CalneDor.CustomMessageBox.showBox("Please enter numeric values", "Error in input");
			}
			else
			{
				// The limits are inclusive: 25 and -25 pass, 25.01 fails. On failure, besides
				// cancelling the edit, the Value of every selected cell is set to 0, which can
				// affect more cells than the one being edited.
				if (newData > 25 || newData < -25)
				{
					e.Cancel = true;
					SYVERIO.CalneDor.CustomMessageBox.showBox("Input should be between -25 to 25", "Error in input");
					foreach (DataGridViewCell cell in this.dgFuel11Grid.SelectedCells)
					{
						cell.Value = 0;
					}
				}
				else
				{
					// Clears the error text for the whole row, because ErrorText belongs to the
					// row, not to the cell.
					this.dgFuel11Grid.Rows[e.RowIndex].ErrorText = "";
				}
			}
		}

		/// <summary>
		/// Same parse and -25 to 25 check as dgFuel11Grid_CellValidating_1, including zeroing the
		/// selected cells when an entry is out of range.
		/// </summary>
		private void dgFuel2Grid_CellValidating_1(object sender, DataGridViewCellValidatingEventArgs e)
		{
			decimal newData = 0;
			if (!decimal.TryParse(this.dgFuel2Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newData))
			{
				e.Cancel = true;
				SYVERIO.CalneDor.CustomMessageBox.showBox("Please enter numeric values", "Error in input");
			}
			else
			{
				if (newData > 25 || newData < -25)
				{
					e.Cancel = true;
					SYVERIO.CalneDor.CustomMessageBox.showBox("Input should be between -25 to 25", "Error in input");
					foreach (DataGridViewCell cell in this.dgFuel2Grid.SelectedCells)
					{
						cell.Value = 0;
					}
				}
				else
				{
					this.dgFuel2Grid.Rows[e.RowIndex].ErrorText = "";
				}
			}
		}

		/// <summary>
		/// Same pattern, but the accepted range is 0 to 250 inclusive, so negative entries are
		/// refused; for example 250 passes and -1 fails.
		/// </summary>
		private void dgFuel3Grid_CellValidating_1(object sender, DataGridViewCellValidatingEventArgs e)
		{
			decimal newData = 0;
			if (!decimal.TryParse(this.dgFuel3Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newData))
			{
				e.Cancel = true;
				SYVERIO.CalneDor.CustomMessageBox.showBox("Please enter numeric values", "Error in input");

			}
			else
			{
				if (newData > 250 || newData < 0)
				{
					e.Cancel = true;
					SYVERIO.CalneDor.CustomMessageBox.showBox("Input should be between 0 to 250", "Error in input");
					foreach (DataGridViewCell cell in this.dgFuel3Grid.SelectedCells)
					{
						cell.Value = 0;
					}
				}
				else
				{
					this.dgFuel3Grid.Rows[e.RowIndex].ErrorText = "";
				}
			}
		}

		/// <summary>
		/// Same -25 to 25 rule and selected-cell zeroing as the first two fuel grids.
		/// </summary>
		private void dgIgnition1grid_CellValidating_1(object sender, DataGridViewCellValidatingEventArgs e)
		{
			decimal newData = 0;
			if (!decimal.TryParse(this.dgIgnition1grid.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newData))
			{
				e.Cancel = true;
				SYVERIO.CalneDor.CustomMessageBox.showBox("Please enter numeric values", "Error in input");
			}
			else
			{
				if (newData > 25 || newData < -25)
				{
					e.Cancel = true;
					SYVERIO.CalneDor.CustomMessageBox.showBox("Input should be between -25 to 25", "Error in input");
					foreach (DataGridViewCell cell in this.dgIgnition1grid.SelectedCells)
					{
						cell.Value = 0;
					}
				}
				else
				{
					this.dgIgnition1grid.Rows[e.RowIndex].ErrorText = "";
				}
			}
		}

		/// <summary>
		/// Same -25 to 25 rule and selected-cell zeroing as dgIgnition1grid.
		/// </summary>
		private void dgIgnition2grid_CellValidating_1(object sender, DataGridViewCellValidatingEventArgs e)
		{
			decimal newData = 0;
			if (!decimal.TryParse(this.dgIgnition2grid.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newData))
			{
				e.Cancel = true;
				SYVERIO.CalneDor.CustomMessageBox.showBox("Please enter numeric values", "Error in input");
			}
			else
			{
				if (newData > 25 || newData < -25)
				{
					e.Cancel = true;
					SYVERIO.CalneDor.CustomMessageBox.showBox("Input should be between -25 to 25", "Error in input");
					foreach (DataGridViewCell cell in this.dgIgnition2grid.SelectedCells)
					{
						cell.Value = 0;
					}
				}
				else
				{
					this.dgIgnition2grid.Rows[e.RowIndex].ErrorText = "";
				}
			}
		}

		/// <summary>
		/// Same pattern with an inclusive range of 0 to 50: 50 passes, 50.5 fails.
		/// </summary>
		private void dgIgnition3grid_CellValidating_1(object sender, DataGridViewCellValidatingEventArgs e)
		{
			decimal newData = 0;
			if (!decimal.TryParse(this.dgIgnition3grid.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newData))
			{
				e.Cancel = true;
				SYVERIO.CalneDor.CustomMessageBox.showBox("Please enter numeric values", "Error in input");
			}
			else
			{
				if (newData > 50 || newData < 0)
				{
					e.Cancel = true;
					SYVERIO.CalneDor.CustomMessageBox.showBox("Input should be between 0 to 50", "Error in input");
					foreach (DataGridViewCell cell in this.dgIgnition3grid.SelectedCells)
					{
						cell.Value = 0;
					}
				}
				else
				{
					this.dgIgnition3grid.Rows[e.RowIndex].ErrorText = "";
				}
			}
		}

		/// <summary>
		/// Clears the row's error text once editing of any cell in the row ends.
		/// </summary>
		private void dgIgnition1grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgIgnition1grid.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Clears the row error set by dgCoolantInjectionEnrich_CellValidating once editing ends,
		/// so the message stays visible only while the bad entry is still being edited.
		/// </summary>
		private void dgCoolantInjectionEnrich_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgCoolantInjectionEnrich.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Uses int.TryParse, so a fractional entry such as "1.5" fails as non-numeric and gets the
		/// same range message as an out-of-range number. Errors appear in the row's ErrorText, not
		/// in a message box, and e.Cancel keeps the cell in edit mode. The limits are inclusive:
		/// -100 and 255 pass, 256 fails.
		/// </summary>
		private void dgCoolantInjectionEnrich_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int newInteger = 0;
			if (!int.TryParse(this.dgCoolantInjectionEnrich.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newInteger))
			{
				this.dgCoolantInjectionEnrich.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +255";
				e.Cancel = true;
			}
			else
			if (newInteger < -100 || newInteger > 255)
			{
				this.dgCoolantInjectionEnrich.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +255";
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Same whole-number check with an inclusive range of -100 to 255 as the coolant injection
		/// table.
		/// </summary>
		private void dgCoolantIgnitionComp_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int newInteger = 0;
			if (!int.TryParse(this.dgCoolantIgnitionComp.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newInteger))
			{
				this.dgCoolantIgnitionComp.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +255";
				e.Cancel = true;
			}
			else
			if (newInteger < -100 || newInteger > 255)
			{
				this.dgCoolantIgnitionComp.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +255";
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Clears the row error left by dgCoolantIgnitionComp_CellValidating.
		/// </summary>
		private void dgCoolantIgnitionComp_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgCoolantIgnitionComp.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Clears the row error left by dgAirTempInjection_CellValidating.
		/// </summary>
		private void dgAirTempInjection_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgAirTempInjection.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Whole numbers from -100 to 255 inclusive; any other text keeps the cell in edit mode
		/// with the row error shown.
		/// </summary>
		private void dgAirTempInjection_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int newInteger = 0;
			if (!int.TryParse(this.dgAirTempInjection.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newInteger))
			{
				this.dgAirTempInjection.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +255";
				e.Cancel = true;
			}
			else
			if (newInteger < -100 || newInteger > 255)
			{
				this.dgAirTempInjection.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +255";
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Clears the row error left by dgAirTempIgnitionComp_CellValidating.
		/// </summary>
		private void dgAirTempIgnitionComp_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgAirTempIgnitionComp.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Same -100 to 255 whole-number rule, with the comparison written in the opposite order.
		/// </summary>
		private void dgAirTempIgnitionComp_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int newInteger = 0;
			if (!int.TryParse(this.dgAirTempIgnitionComp.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newInteger))
			{
				this.dgAirTempIgnitionComp.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +255";
				e.Cancel = true;
			}
			else
			{
				if (newInteger > 255 || newInteger < -100)
				{
					this.dgAirTempIgnitionComp.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +255";
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Clears the row error left by dgBattInjector_CellValidating.
		/// </summary>
		private void dgBattInjector_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgBattInjector.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Parses a decimal, so fractional values such as 13.5 are accepted; the range is 0 to 20
		/// inclusive, so 20 passes and 20.1 fails.
		/// </summary>
		private void dgBattInjector_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			decimal newDecimal = 0;
			if (!decimal.TryParse(this.dgBattInjector.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newDecimal))
			{
				this.dgBattInjector.Rows[e.RowIndex].ErrorText = "Value must be between 0 and 20";
				e.Cancel = true;
			}
			else
			{
				if (newDecimal > 20 || newDecimal < 0)
				{
					this.dgBattInjector.Rows[e.RowIndex].ErrorText = "Value must be between 0.0 and 20.0";
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Same decimal 0 to 20 inclusive rule as dgBattInjector.
		/// </summary>
		private void dgBattIgnition_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			decimal newDecimal = 0;
			if (!decimal.TryParse(this.dgBattIgnition.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newDecimal))
			{
				this.dgBattIgnition.Rows[e.RowIndex].ErrorText = "Value must be between 0.0 and 20.0";
				e.Cancel = true;
			}
			else
			{
				if (newDecimal > 20 || newDecimal < 0)
				{
					this.dgBattIgnition.Rows[e.RowIndex].ErrorText = "Value must be between 0.0 and 20.0";
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Clears the row error left by dgBattIgnition_CellValidating.
		/// </summary>
		private void dgBattIgnition_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgBattIgnition.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Clears the row error left by dgIdleControl_CellValidating.
		/// </summary>
		private void dgIdleControl_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgIdleControl.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Whole numbers from 0 to 255 inclusive; a negative entry or a fraction is refused.
		/// </summary>
		private void dgIdleControl_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int newInteger = 0;
			if (!int.TryParse(this.dgIdleControl.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newInteger))
			{
				this.dgIdleControl.Rows[e.RowIndex].ErrorText = "Value must be between 0 and 255";
				e.Cancel = true;
			}
			else
			{
				if (newInteger > 255 || newInteger < 0)
				{
					this.dgIdleControl.Rows[e.RowIndex].ErrorText = "Value must be between 0 and 255";
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Whole numbers from 0 to 100 inclusive.
		/// </summary>
		private void dgAccelEnrich_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int newInteger = 0;
			if (!int.TryParse(this.dgAccelEnrich.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newInteger))
			{
				this.dgAccelEnrich.Rows[e.RowIndex].ErrorText = "Value must be between 0 and 100";
				e.Cancel = true;
			}
			else
			{
				if (newInteger > 100 || newInteger < 0)
				{
					this.dgAccelEnrich.Rows[e.RowIndex].ErrorText = "Value must be between 0 and 100";
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Clears the row error left by dgAccelEnrich_CellValidating.
		/// </summary>
		private void dgAccelEnrich_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgAccelEnrich.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Clears the row error left by dgAltInjectionCorr_CellValidating.
		/// </summary>
		private void dgAltInjectionCorr_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgAltInjectionCorr.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// Whole numbers from -100 to 100 inclusive.
		/// </summary>
		private void dgAltInjectionCorr_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int newInteger = 0;
			if (!int.TryParse(this.dgAltInjectionCorr.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newInteger))
			{
				this.dgAltInjectionCorr.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +100";
				e.Cancel = true;
			}
			else
			{
				if (newInteger > 100 || newInteger < -100)
				{
					this.dgAltInjectionCorr.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +100";
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Same -100 to 100 whole-number rule as dgAltInjectionCorr.
		/// </summary>
		private void dgAltIgnitionCorr_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int newInteger = 0;
			if (!int.TryParse(this.dgAltIgnitionCorr.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out newInteger))
			{
				this.dgAltIgnitionCorr.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +100";
				e.Cancel = true;
			}
			else
			{
				if (newInteger > 100 || newInteger < -100)
				{
					this.dgAltIgnitionCorr.Rows[e.RowIndex].ErrorText = "Value must be between -100 and +100";
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Clears the row error left by dgAltIgnitionCorr_CellValidating.
		/// </summary>
		private void dgAltIgnitionCorr_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.dgAltIgnitionCorr.Rows[e.RowIndex].ErrorText = String.Empty;
		}

		/// <summary>
		/// A sender that is not a TextBox is treated as empty text and goes down the empty-value
		/// branch. Blank text is rejected with e.Cancel, so focus cannot leave the box while it is
		/// empty. Whole numbers from 0 to 25000 inclusive are accepted.
		/// </summary>
		private void txtLimiterRPM_Validating(object sender, CancelEventArgs e)
		{
			String newData = (sender is TextBox) ? (sender as TextBox).Text : String.Empty;
			if (newData.Length > 0)
			{
				int intData = 0;
				if (!Int32.TryParse(newData, out intData))
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a numeric value");
					e.Cancel = true;
				}
				else if (intData < 0 || intData > 25000)
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a value between 0 and 25000");
					e.Cancel = true;
				}
				else
				{
					// Clear removes the errors of every control on errorProvider1, not just this
					// box, so a valid entry here also hides error icons still set on other text
					// boxes that share the provider.
					this.errorProvider1.Clear();
				}
			}
			else
			{
				this.errorProvider1.SetError(sender as TextBox, "Value cannot be null");
				e.Cancel = true;

			}
		}

		private void txtLimiterRPM_Leave(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Same shape as txtLimiterRPM_Validating, with a range of 0 to 100 inclusive.
		/// </summary>
		private void txtLimiterMode_Validating(object sender, CancelEventArgs e)
		{
			String newData = (sender is TextBox) ? (sender as TextBox).Text : String.Empty;
			if (newData.Length > 0)
			{
				int intData = 0;
				if (!Int32.TryParse(newData, out intData))
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a numeric value");
					e.Cancel = true;
				}
				else if (intData < 0 || intData > 100)
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a value between 0 and 100");
					e.Cancel = true;
				}
				else
				{
					this.errorProvider1.Clear();
				}
			}
			else
			{
				this.errorProvider1.SetError(sender as TextBox, "Value cannot be null");
				e.Cancel = true;

			}
		}


		/// <summary>
		/// Same shape, with a signed range of -100 to 100 inclusive.
		/// </summary>
		private void txtInjectionTrim_Validating(object sender, CancelEventArgs e)
		{
			String newData = (sender is TextBox) ? (sender as TextBox).Text : String.Empty;
			if (newData.Length > 0)
			{
				int intData = 0;
				if (!Int32.TryParse(newData, out intData))
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a numeric value");
					e.Cancel = true;
				}
				else if (intData < -100 || intData > 100)
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a value between -100 and 100");
					e.Cancel = true;
				}
				else
				{
					this.errorProvider1.Clear();
				}
			}
			else
			{
				this.errorProvider1.SetError(sender as TextBox, "Value cannot be null");
				e.Cancel = true;
			}
		}


		/// <summary>
		/// Same shape, with a signed range of -50 to 50 inclusive.
		/// </summary>
		private void txtIgnitionTrim_Validating(object sender, CancelEventArgs e)
		{
			String newData = (sender is TextBox) ? (sender as TextBox).Text : String.Empty;
			if (newData.Length > 0)
			{
				int intData = 0;
				if (!Int32.TryParse(newData, out intData))
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a numeric value");
					e.Cancel = true;
				}
				else if (intData < -50 || intData > 50)
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a value between -50 and 50");
					e.Cancel = true;
				}
				else
				{
					this.errorProvider1.Clear();
				}
			}
			else
			{
				this.errorProvider1.SetError(sender as TextBox, "Value cannot be null");
				e.Cancel = true;
			}
		}


		/// <summary>
		/// Same shape, with a range of 0 to 255 inclusive.
		/// </summary>
		private void txtAcIdleIncrease_Validating(object sender, CancelEventArgs e)
		{
			String newData = (sender is TextBox) ? (sender as TextBox).Text : String.Empty;
			if (newData.Length > 0)
			{
				int intData = 0;
				if (!Int32.TryParse(newData, out intData))
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a numeric value");
					e.Cancel = true;
				}
				else if (intData < 0 || intData > 255)
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a value between 0 and 255");
					e.Cancel = true;
				}
				else
				{
					this.errorProvider1.Clear();
				}
			}
			else
			{
				this.errorProvider1.SetError(sender as TextBox, "Value cannot be null");
				e.Cancel = true;
			}
		}


		/// <summary>
		/// Same shape, with a range of 0 to 100 inclusive.
		/// </summary>
		private void txtACInjectionTrim_Validating(object sender, CancelEventArgs e)
		{
			String newData = (sender is TextBox) ? (sender as TextBox).Text : String.Empty;
			if (newData.Length > 0)
			{
				int intData = 0;
				if (!Int32.TryParse(newData, out intData))
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a numeric value");
					e.Cancel = true;
				}
				else if (intData < 0 || intData > 100)
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a value between 0 and 100");
					e.Cancel = true;
				}
				else
				{
					this.errorProvider1.Clear();
				}
			}
			else
			{
				this.errorProvider1.SetError(sender as TextBox, "Value cannot be null");
				e.Cancel = true;
			}
		}


		/// <summary>
		/// Same shape, with a range of 0 to 50 inclusive.
		/// </summary>
		private void txtACIgnitionTrim_Validating(object sender, CancelEventArgs e)
		{
			String newData = (sender is TextBox) ? (sender as TextBox).Text : String.Empty;
			if (newData.Length > 0)
			{
				int intData = 0;
				if (!Int32.TryParse(newData, out intData))
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a numeric value");
					e.Cancel = true;
				}
				else if (intData < 0 || intData > 50)
				{
					this.errorProvider1.SetError(sender as TextBox, "Please enter a value between 0 and 50");
					e.Cancel = true;
				}
				else
				{
					this.errorProvider1.Clear();
				}
			}
			else
			{
				this.errorProvider1.SetError(sender as TextBox, "Value cannot be null");
				e.Cancel = true;
			}
		}

        /// <summary>
        /// Maps grid hotkeys to setDataGridHotKeyUpdate: Alt with an arrow steps by value, Ctrl
        /// with an arrow steps by percent, and Alt+S sets a value. dg is null when the sender is
        /// not a DataGridView, and it is passed on as it is.
        /// </summary>
        private void dataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            var dg = sender as DataGridView;


            // The branches are checked in order, so Ctrl+Alt+Up matches this Alt branch before the
            // Ctrl branch is reached.
            if (e.Alt && e.KeyCode == Keys.Up)
            {
                setDataGridHotKeyUpdate(dg, HotKeyType.IncreaseValue);
                // Suppressing the key press stops the grid from also handling the arrow, which
                // would move the current cell.
                e.SuppressKeyPress = true;

            }
            else if (e.Alt && e.KeyCode == Keys.Down)
            {
                setDataGridHotKeyUpdate(dg, HotKeyType.DecreaseValue);
                e.SuppressKeyPress = true;

            }
            else if (e.Control && e.KeyCode == Keys.Up)
            {
                setDataGridHotKeyUpdate(dg, HotKeyType.IncreasePercent);
                e.SuppressKeyPress = true;

            }
            else if (e.Control && e.KeyCode == Keys.Down)
            {
                setDataGridHotKeyUpdate(dg, HotKeyType.DecreasePercent);
                e.SuppressKeyPress = true;

            }
            else if (e.Alt && e.KeyCode == Keys.S)
            {
                setDataGridHotKeyUpdate(dg, HotKeyType.SetValue);
                e.SuppressKeyPress = true;

            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                // Copy and paste are handed off without suppressing the key here; only doGridCopy
                // receives the event arguments.
                doGridCopy(e, dg);
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                doGridPaste(dg);
            }
        }
	}
}
