/*
 * Sets up the form's charts and the settings behind them. The two configuration loaders each build
 * a settings object, load it from configuration and then apply it, logging a fixed message on
 * failure instead of stopping the form. The chart initializers style a ZedGraph pane and attach
 * empty rolling point lists for later samples. SetSize2 fits the realtime chart to the client
 * area, and a serial pin handler warns the user when the line reports a break.
 */
using System;
using System.IO.Ports;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using info.lundin.math;
using ZedGraph;
using SYVERIO.CalneDor;
using Dx.SDK;
using log4net;
using MetroFramework;

namespace CalneDor
{
	public partial class MainForm : Form
	{
		/**
		 *
		 * Realtime chart configuration
		 * Defines the sensor configuration , realtime chart configuration
		 *
		 */
		private void loadRealtimeConfig()
		{
			try
			{
				SYVERIO.CalneDor.RealtimeDataConfiguration _config = new RealtimeDataConfiguration();
				// Loading comes before updateRealTimeConfiguration so the values applied are the
				// ones just read; the catch below logs only a fixed text, not the exception.
				_config.loadFromConfiguration();
				_config.updateRealTimeConfiguration();
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error loading realtime configuration");
				}

			}
		}

		/**
		 *
		 * Graph function settings
		 * Defines the sensor configuration , realtime chart configuration
		 *
		 */
		private void loadGraphConfig()
		{
			try
			{
				GraphFunctionSettings _config = new GraphFunctionSettings();
				// Same load-then-apply order as loadRealtimeConfig, here for the graph function
				// settings.
				_config.loadFromConfiguration();
				_config.updateRealTimeConfiguration();
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error loading graph configuration");
				}

			}
		}

		/**
		 * Initializes the quick shifter data
		 */
		private void initializeQuickShifterChart()
		{
			GraphPane pane = zedGraphQuickShifter.GraphPane;

			pane.Title.Text = "Quick Shifter Sensor Log";

			pane.XAxis.Title.Text = "";
			pane.XAxis.IsVisible = false;
			
			pane.YAxis.Title.Text = "";

			pane.Chart.Fill = new Fill(Color.LightGray);
			pane.XAxis.MajorGrid.Color = Color.Black;
			pane.Legend.Fill = new Fill(Color.LightGray);

			// Show grid
			pane.XAxis.MajorGrid.IsVisible = true;

			pane.YAxis.MajorGrid.Color= Color.Gray;

			// Fixed 0 to 200 window: minor ticks every 5 and major ticks every 25 give 8 major
			// grid divisions; the X2 axis maximum matches at 200.
			pane.XAxis.Scale.Min = 0;
			pane.XAxis.Scale.Max = 200;

			pane.XAxis.Scale.MinorStep = 5;
			pane.XAxis.Scale.MajorStep = 25;
			pane.X2Axis.Scale.Max = 200;

			// Show grid
			pane.YAxis.MajorGrid.IsVisible = true;

			// Holds at most 300 points; once full, each new point replaces the oldest, so memory
			// stays bounded however long samples arrive.
			RollingPointPairList absRollingList = new RollingPointPairList(300);

			// The curve keeps a reference to the rolling list, so points added to it later appear
			// on this curve; the empty label leaves the legend entry blank.
			LineItem absCurve = pane.AddCurve("",
				 absRollingList, Color.Blue, SymbolType.None);
			absCurve.Line.Style = DashStyle.Solid;

		}

		/**
		 * Sets size of chart
		 */
		private void SetSize()
		{
			Rectangle formRect = this.ClientRectangle;
		}

		/**
		 * Initialize the graph realtime chart
		 */
		private void initializeChart()
        {
            GraphPane pane = zedGraphControl1.GraphPane;

            pane.Title.Text = "ECU Realtime data";

            pane.XAxis.Title.Text = "";
            pane.XAxis.IsVisible = false;

            pane.YAxis.Title.Text = "Readings";

            pane.Chart.Fill = new Fill(Color.LightGray);
            pane.XAxis.MajorGrid.Color = Color.Black;
            pane.Legend.Fill = new Fill(Color.LightGray);

            // Show grid
			pane.XAxis.MajorGrid.IsVisible = true;

			pane.YAxis.MajorGrid.Color= Color.Gray;

			// A narrower 0 to 125 window than the quick shifter chart, with the same 5 and 25
			// steps, so 5 major divisions.
			pane.XAxis.Scale.Min = 0;
			pane.XAxis.Scale.Max = 125;

			pane.XAxis.Scale.MinorStep = 5;
			pane.XAxis.Scale.MajorStep = 25;

            // Show grid
            pane.YAxis.MajorGrid.IsVisible = true;

			// One 300-point buffer per curve; the curves below are added as Rpm, Load, Fuel Trim,
			// Ignition Trim., Noise Capture., which is also their order in the pane's curve list.
			RollingPointPairList list1 = new RollingPointPairList(300);
            RollingPointPairList list2 = new RollingPointPairList(300);
            RollingPointPairList list3 = new RollingPointPairList(300);
            RollingPointPairList list4 = new RollingPointPairList(300);
            RollingPointPairList list5 = new RollingPointPairList(300);

            LineItem curve1 = pane.AddCurve("Rpm",
				 list1, Color.Blue, SymbolType.None);
            curve1.Line.Style = DashStyle.Solid;

            LineItem curve2 = pane.AddCurve("Load",
				 list2, Color.Red, SymbolType.None);
            curve2.Line.Style = DashStyle.Solid;

            LineItem curve3 = pane.AddCurve("Fuel Trim",
				 list3, Color.Yellow, SymbolType.None);
            curve3.Line.Style = DashStyle.Solid;

            LineItem curve4 = pane.AddCurve("Ignition Trim.",
				 list4, Color.Green, SymbolType.None);
            curve4.Line.Style = DashStyle.Solid;

            LineItem curve5 = pane.AddCurve("Noise Capture.",
                 list5, Color.Orange,SymbolType.None);
            curve5.Line.Style = DashStyle.Solid;

            // Recomputes axis scales and layout once all five curves exist; the quick shifter
            // setup makes no such call.
            zedGraphControl1.AxisChange();

		}

		/**
		 *
		 * Resize function of the realtime chart
		 *
		 */
		private void SetSize2()
		{
			Rectangle formRect = this.ClientRectangle;
			// Shrinks the rectangle by 10 pixels on every side: an 800 by 600 client area at (0,0)
			// becomes 780 by 580 at (10,10).
			formRect.Inflate( -10, -10 );
			if ( zedGraphControl1.Size != formRect.Size )
			{
				zedGraphControl1.Location = formRect.Location;
				zedGraphControl1.Size = formRect.Size;
			}
		}

		/**
		 * Shows a message when the device breaks the serial line
		 */
		private void serialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
		{
			// Only a break condition shows the message; other pin changes are ignored. SerialPort
			// raises this event on a worker thread, and the modal box blocks that thread until
			// dismissed.
			if (e.EventType == SerialPinChange.Break)
			{
				MessageBox.Show("Device Disconnected!!!");
			}
		}
	}
}
