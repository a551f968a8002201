/*
 * Connects the form to the ECU manager's topic callbacks and implements the callbacks that drive
 * map reads, error handling and the step-by-step firmware upgrade and recovery sequences.
 * loadSubscriptions registers one handler per topic. Each firmware handler casts its payload to
 * SimpleCommandResponsetData, reports progress in richTextBox1, a progress bar and status labels,
 * then issues the next ECU command, so each successful reply advances the sequence by one step.
 * The flags processerSelector and processerSelector2 pick which processor's widgets are updated
 * and whether a second processor pass follows, while procTwoFlag changes as passes start and
 * finish. Connection errors disconnect and restart the application through a dialog on its own STA
 * thread.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Dx.SDK;
using SYVERIO.CalneDor;
using log4net;
using System.Threading;
using MetroFramework;

namespace CalneDor
{
	partial class MainForm
	{
		/**
		 * Load the subscriptions during the applicaiton initialization
		 */
		private void loadSubscriptions()
		{
			//Write data to ECU Response
			ECUManager.Instance.AddHandler(new ECUSubscription{Topic = "ECU_WRITE_DEVICE_DATA", Method = WriteDeviceDataToECU});
			//Read from Map
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_MAP_READ_DATA", Method = ReadFromMultipleMap });
			//Read from Map
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_LOAD_EXT_DATA", Method = LoadExistingMapToPopup });
			//Context from response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_CONTEXTFORM_RESPONSE", Method = ContextFormResponce });
			//Error response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "SDK_ERROR", Method = ErrorMessageHandler });
			//Realtime read post event
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "SDK_READ", Method = RealReadMessageHandler });
			//Communication Error response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "CONNECTION_ERROR", Method = ConnectionErrorMessageHandler });
			//Connect response to ECU
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_CONNECT_RESPONSE", Method = connectHandler });
			//Read from ECU
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_READ_DATA", Method = populateReadData });
			//realtime Data
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_REAL_TIME_DATA", Method = enqueueRealTime });
			//Write to ECU Response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_WRITE_RESPONSE", Method = writeResponseHandler });
			//BURN response from ECU
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_BURN_RESPONSE", Method = burnResponseHandler });
			//LOCK BURN 
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_LOCK_BURN_RESPONSE_TOPIC", Method = lockBurnResponseHandler });

			//Boot loader connection response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_ROOTLOADER_RESPONSE", Method = bootLoaderResponseHandler });

			//Boot loader connection response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_FIRMWAREUPGRADE_RESPONSE", Method = firmwareUpdateResponseHandler });

			// Boot loader Connect
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_CONNECT_BOOTLOADER_RESPONSE", Method = connectBootLoaderHandler });

			// For Upgrading Firmware STEP A
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_CONNECT_BOOTLOADER_RECOVERY_RESPONSE", Method = connectBootLoaderRecoveryHandler });

			// For Upgrading Firmware STEP 1
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_UPGRADE_FIRMWARE_STEP_1_RESPONSE", Method = updateFirmwareResponseHandlerStep1 });

			// For Upgrading Firmware STEP 2
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_UPGRADE_FIRMWARE_STEP_2_RESPONSE", Method = updateFirmwareResponseHandlerStep2 });

			// For Upgrading Firmware STEP 3
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_UPGRADE_FIRMWARE_STEP_3_RESPONSE", Method = updateFirmwareResponseHandlerStep3 });

			// For Upgrading Firmware STEP 4
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_UPGRADE_FIRMWARE_STEP_4_RESPONSE", Method = updateFirmwareResponseHandlerStep4 });

			//For Upgrading Proc1 Firmware STEP 1
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_UPGRADE_FIRMWARE_PROC_2_STEP_1_RESPONSE", Method = updateFirmwareResponseHandlerProcStep1 });

			// For Upgrading Firmware SEND CHAR A Response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_FIRMWARE_UPGRADE_SEND_CHAR_A_TOPIC_RESPONSE", Method = updateSendCharA });

			// For Enter BLM Upgrading Firmware SEND CHAR A Response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_FIRMWARE_UPGRADE_REC_BLM_ENTER_TOPIC_RESPONSE", Method = updateRecBLMEnter });

			// For Upgrading Firmware SEND CHAR B Response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_FIRMWARE_UPGRADE_SEND_CHAR_B_TOPIC_RESPONSE", Method = updateSendCharB });

			// For Upgrading Firmware SEND CHAR D Response
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_FIRMWARE_UPGRADE_SEND_CHAR_D_TOPIC_RESPONSE", Method = updateSendCharD });

			//For Upgrading Proc2 Firmware STEP 1
			ECUManager.Instance.AddHandler(new ECUSubscription { Topic = "ECU_FIRMWARE_UPGRADE_REC_PROC_2_TOPIC_RESPONSE", Method = updateRecStartProc2 });
		}


		/**
		 *
		 * Gets the results If user wants to overlay the graph
		 * Loads existing json file into the context menu
		 * Invoked by RealTimeReadForm popup close
		 *
		 */
		private void LoadExistingMapToPopup(Object response)
		{
			try
			{
				// The response argument is not used; the request is built from the values
				// currently in the form, and a null result shows an error in the status bar
				// instead of contacting the ECU.
				ECUData _data = GetAllDataFromUI();
				if (null != _data)
				{
					
					//Extended data should be set
					ECUManager.Instance.GetDataFromECU(_data);
				}
				else
				{
					setStatusBarMsg("Unable to get data from ECU", true);  //To set message in status bar
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in read from map response handler", exp);
				}
			}
		}

		/**
		 * Gets the results from map table .. And starts the native SDK read
		 */
		private void ReadFromMultipleMap(Object response)
		{
			try
			{
				// The selection box is shown before the payload goes to populateReadData, the same
				// handler registered for ECU_READ_DATA, so both topics end in the same population
				// code.
				OpenForm.showSelectionBox();
				populateReadData(response);
            }
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in read from map response handler", exp);
				}
			}
		}

		/**
		 * Handles realtime message
		 * Display the modal
		 */
		private void RealReadMessageHandler(Object data)
		{
			// Only sets a non-error status message; the payload is ignored.
			setStatusBarMsg("Reading realtime data", false); //To set message in status bar
		}

		/**
		 * Hndles firmware update recovery response
		 */
		private void updateRecStartProc2(Object response)
		{
			try
			{
				// The payload is read with as, so a payload of another type gives null and the
				// Success check throws; the outer catch logs that, as in every handler below.
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					// On success a boot loader connection for the second processor's recovery
					// starts; on failure only an error box appears and the chain issues nothing
					// further.
					ECUManager.Instance.BootLoaderConnectForProcSecRecovery(); //Try to connect again
				}
				else
				{
					CustomMessageBox.showBox("Error code PTMT101", "Select file and click upgrade");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles Char D transition
		 */
		private void updateSendCharD(Object response)
		{
			try
			{
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					setRichTextBoxValue("Firmware Upgrad Done\n", richTextBox1);
					
					allignRichTextBoxValue(richTextBox1);

                    // processerSelector2 true updates the first processor's widgets (yellow bar,
                    // lblP1US10), false the second's (green bar, lblP2US10); 9 is the last
                    // progress value the recovery chain sets, after 2, 5 and 7.
                    if (processerSelector2)
                    {
                        setMetroProgressBar(9, MetroColorStyle.Yellow, progressProc1);
                        setLabelValue("PROC 1 UPGRADE COMPLETED", lblP1US10);
                    }
                    else
                    {
                        setMetroProgressBar(9, MetroColorStyle.Green, progressProc2);
                        setLabelValue("PROC 2 UPGRADE COMPLETED", lblP2US10);
                    }

					//Start Proc 1 upgrade 
					if (processerSelector2)
					{
						// The flag is cleared before RecStartProcTwo, so the second pass updates
						// the Proc 2 widgets and its own Char D reply reaches the completion box
						// instead of starting another pass.
						processerSelector2 = false;
                        // Pauses the handler's thread for 1.5 seconds before the second
                        // processor's recovery is started.
                        Thread.Sleep(1500);
                        ECUManager.Instance.RecStartProcTwo();
					}
					else
					{
						// Reached only when processerSelector2 was already false, so this ends the
						// recovery sequence.
						CustomMessageBox.showBox("Firmware recovery done.. \nPLEASE REMOVE USB FROM LAPTOP/DESKTOP AND CONNECT", "Recovery Status");
					}
					
					

				}
				else
				{
					CustomMessageBox.showBox("Error code PTMT102", "Select file and click upgrade");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles Char B 
		 */
		private void updateSendCharB(object response)
		{
			try
			{
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					setRichTextBoxValue("Recovering Device...Please Wait..\n", richTextBox1);
					allignRichTextBoxValue(richTextBox1);

					// Same processor choice as the other recovery steps; the bar moves to 7,
					// between programming at 5 and completion at 9.
					if (processerSelector2)
					{
						setMetroProgressBar(7, MetroColorStyle.Yellow, progressProc1);
						setLabelValue("REBOOTING DEVICE...Please Wait...", lblP1US9);
					}
                    else
                    {
                        setMetroProgressBar(7, MetroColorStyle.Green, progressProc2);
                        setLabelValue("REBOOTING DEVICE...Please Wait...", lblP2US9);
                    }
					// Char D is sent only after a successful Char B reply; the Char D reply topic
					// is handled by updateSendCharD.
					ECUManager.Instance.RecSendCharD();
				}
				else
				{
					CustomMessageBox.showBox("Error code PTMT103", "Select file and click upgrade");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles Char A 
		 */
		private void updateSendCharA(object response)
		{
			try
			{
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					setRichTextBoxValue("Flash Erase Done for Recovery\n", richTextBox1);
					setRichTextBoxValue("Flash Programing Initiated\n", richTextBox1);
					setRichTextBoxValue("Please Wait...\n", richTextBox1);
					allignRichTextBoxValue(richTextBox1);
                    // Writes the erase-step labels again along with the programming-step labels
                    // and moves the bar to 5.
                    if (processerSelector2)
                    {
                        setLabelValue("PROCESSOR - 1", this.label5);
                        setLabelValue("Bootloader mode Connected", this.lblP1US2);
                        setLabelValue("FIRMWARE UPGRADE MODE", this.lblP1US3);
                        setLabelValue("MEMORY ERASE INITIATED...", this.lblP1US4);
                        setLabelValue("Please wait....", this.lblP1US5);
                        setMetroProgressBar(5, MetroColorStyle.Yellow, progressProc1);
                        setLabelValue("MEMORY ERASED", this.lblP1US6);
                        setLabelValue("PROGRAMIMG INITIATED", this.lblP1US7);
                        setLabelValue("Please wait...", this.lblP1US8);
                    }
                    else
                    {
                        setLabelValue("PROCESSOR - 2", this.label15);
                        setLabelValue("BOOTLOADER MODE CONNECTED", this.lblP2US2);
                        setLabelValue("FIRMWARE UPGRADE MODE", this.lblP2US3);
                        setLabelValue("MEMORY ERASE INITIATED...", this.lblP2US4);
                        setLabelValue("Please wait....", this.lblP2US5);
                        setMetroProgressBar(5, MetroColorStyle.Green, progressProc2);
                        setLabelValue("MEMORY ERASED", this.lblP2US6);
                        setLabelValue("PROGRAMIMG INITIATED", this.lblP2US7);
                        setLabelValue("Please wait...", this.lblP2US8);
                    }
					// The Char B command carries FileDataForProcOne, the file data to be
					// programmed.
					ECUManager.Instance.RecSendCharB(FileDataForProcOne);
				}
				else
				{
					CustomMessageBox.showBox("Error code PTMT104", "Select file and click upgrade");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}
		
		/**
		 * Handles REC BLM Reset Response. 
		 */
		private void updateRecBLMEnter(object response)
		{
			try
			{
				// A successful reply writes the boot loader messages, sets the bar to 2 and sends
				// Char A, whose reply topic is handled by updateSendCharA; a failed reply ends the
				// chain with an error box.
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					setRichTextBoxValue("Boot Loader Mode Enebled For Recovery\n", richTextBox1);
					setRichTextBoxValue("Firmware upgradable file selected\n", richTextBox1);
					setRichTextBoxValue("Flash erase initiated...\n", richTextBox1);
					setRichTextBoxValue("Please Wait....\n", richTextBox1);
					allignRichTextBoxValue(richTextBox1);
                    
					if (processerSelector2)
                    {
						setLabelValue("PROCESSOR - 1", this.label5);
						setMetroProgressBar(2, MetroColorStyle.Yellow, progressProc1);
						setLabelValue("Bootloader mode Connected", this.lblP1US2);
						setLabelValue("FIRMWARE UPGRADE MODE", this.lblP1US3);
						setLabelValue("MEMORY ERASE INITIATED...", this.lblP1US4);
						setLabelValue("Please wait....", this.lblP1US5);
                        
					}
					else
                    {
						setLabelValue("PROCESSOR - 2", this.label15);
						setMetroProgressBar(2, MetroColorStyle.Green, progressProc2);
						setLabelValue("BOOTLOADER MODE CONNECTED", this.lblP2US2);
						setLabelValue("FIRMWARE UPGRADE MODE", this.lblP2US3);
						setLabelValue("MEMORY ERASE INITIATED...", this.lblP2US4);
						setLabelValue("Please wait....", this.lblP2US5);
					}
					ECUManager.Instance.RecSendCharA();
				}
				else
				{
					CustomMessageBox.showBox("Error code PTMT105", "Select file and click upgrade");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles firmware update response for Proc1 
		 */
		private void updateFirmwareResponseHandlerProcStep1(object response)
		{
			try
			{
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
                    // procTwoFlag becomes 1 before BLMConnect starts the upgrade; the step 4
                    // handler sets it to 0 when the second processor's pass begins and to 2 when
                    // the whole upgrade is done.
                    procTwoFlag = 1;
                    ECUManager.Instance.BLMConnect(); //for PTECU start here
				}
				else
				{
					CustomMessageBox.showBox("Error code PTMT106", "Select file and click upgrade");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles firmware update response for STEP 4
		 */
		private void updateFirmwareResponseHandlerStep4(object response)
		{
			try
			{
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					setRichTextBoxValue("Firmware Upgrade Done\n", richTextBox1);
                    // processerSelector true selects the first processor's widgets (yellow bar,
                    // lblP1US10), false the second's (green bar, lblP2US10).
                    if(processerSelector)
                    {
                    setMetroProgressBar(9, MetroColorStyle.Yellow, progressProc1);
					setLabelValue("PROC 1 UPGRADE COMPLETED", lblP1US10);
                    }
                    else
                    {
						setMetroProgressBar(9, MetroColorStyle.Green, progressProc2);
						setLabelValue("PROC 2 UPGRADE COMPLETED", lblP2US10);
                    }
					allignRichTextBoxValue(richTextBox1);

					// After the first processor finishes, the flag is cleared before PTBLMConnect
					// starts the second pass, so that pass's step 4 reply takes the else branch:
					// procTwoFlag 2, the completion box and a disconnect.
					if (processerSelector)
					{
                        Thread.Sleep(1500);
                        procTwoFlag = 0;
						processerSelector = false;
                        ECUManager.Instance.PTBLMConnect();
					}
					else
					{
                        procTwoFlag = 2;
						CustomMessageBox.showBox("Firmware upgrade done.. \nPLEASE REMOVE USB FROM LAPTOP/DESKTOP AND CONNECT", "Upgrade Status");
                        ECUManager.Instance.Disconnect(); //PTECU Disconnect after one programming cycle done
                    }
				}
				else
				{
					// A failed reply shows a repeat message and sends nothing, so the upgrade
					// stops here.
					CustomMessageBox.showBox("Repeat firmware upgrade..!", "Rebooting device unsuccessful");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles firmware update response for STEP 3
		 */
		private void updateFirmwareResponseHandlerStep3(object response)
		{
			try
			{
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					// The inner try catches failures while updating widgets or requesting step 4,
					// logging them and showing a boot loader error in the status bar; the outer
					// catch handles anything else, such as a failure reading the payload.
					try
					{
						setRichTextBoxValue("Rebooting Device...Please Wait..\n", richTextBox1);
						if (processerSelector)
						{
							setMetroProgressBar(7, MetroColorStyle.Yellow, progressProc1);
							setLabelValue("REBOOTING DEVICE...Please Wait...", lblP1US9);
						}
                        else
                        {
                            setMetroProgressBar(7, MetroColorStyle.Green, progressProc2);
                            setLabelValue("REBOOTING DEVICE...Please Wait...", lblP2US9);
                        }
						allignRichTextBoxValue(richTextBox1);
						// Step 4 is requested only after a successful programming reply.
						ECUManager.Instance.BLMConnectStep4();
					}
					catch (Exception exp)
					{
						if (logger.IsErrorEnabled)
						{
							logger.Error("Error in sending data", exp);
						}

						setStatusBarMsg("Error enabling in boot loader mode", true);
					}
				}
				else
				{
					// A failed reply stops the upgrade with a message box; nothing is sent to the
					// ECU.
					CustomMessageBox.showBox("Firmware Upgrade Failed..!", "Programing unsuccessful..");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles firmware update response for STEP 2
		 */
		private void updateFirmwareResponseHandlerStep2(object response)
		{
			try
			{
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					try
					{
						setRichTextBoxValue("Flash Erase Done\n", richTextBox1);
						setRichTextBoxValue("Flash Programing Initiated\n", richTextBox1);
						setRichTextBoxValue("PLEASE WAIT...\n", richTextBox1);
						allignRichTextBoxValue(richTextBox1);
						// Widgets are chosen by processerSelector, as in steps 1, 3 and 4.
						if (processerSelector)
						{
							setMetroProgressBar(5, MetroColorStyle.Yellow, progressProc1);
							setLabelValue("MEMORY ERASED", lblP1US6);
							setLabelValue("PROGRAMIMG INITIATED", lblP1US7);
							setLabelValue("Please wait...", lblP1US8);
						}
                        else
                        {
                            setMetroProgressBar(5, MetroColorStyle.Green, progressProc2);
                            setLabelValue("MEMORY ERASED", lblP2US6);
                            setLabelValue("PROGRAMIMG INITIATED", lblP2US7);
                            setLabelValue("Please wait...", lblP2US8);
                        }
						// Programming starts with FileDataForProcOne only after the erase reply
						// succeeds.
						ECUManager.Instance.BLMConnectStep3(FileDataForProcOne);
					}
					catch (Exception exp)
					{
						if (logger.IsErrorEnabled)
						{
							logger.Error("Error in sending data", exp);
						}

						setStatusBarMsg("Error enabling in boot loader mode", true);
					}
				}
				else
				{
					CustomMessageBox.showBox("Firmware Upgrade Failed..!", "Erase unsuccessfull..");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles firmware update response
		 */
		private void updateFirmwareResponseHandlerStep1(object response)
		{
			try
			{
				// A successful reply writes the boot loader messages, sets the bar to 2 and sends
				// Char A; the later step handlers move the same bar to 5, 7 and 9.
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				if (_response.Success)
				{
					try
					{
						setRichTextBoxValue("Boot Loader Mode enebled\n", richTextBox1);
						setRichTextBoxValue("Firmware upgradable file selected\n", richTextBox1);
						setRichTextBoxValue("Flash erase initiated...\n", richTextBox1);
						setRichTextBoxValue("Please Wait....\n", richTextBox1);
						allignRichTextBoxValue(richTextBox1);

						if (processerSelector)
						{
							setLabelValue("PROCESSOR - 1", this.label5);
							setMetroProgressBar(2, MetroColorStyle.Yellow, progressProc1);
							setLabelValue("Bootloader mode Connected", this.lblP1US2);
							setLabelValue("FIRMWARE UPGRADE MODE", this.lblP1US3);
							setLabelValue("MEMORY ERASE INITIATED...", this.lblP1US4);
							setLabelValue("Please wait....", this.lblP1US5);
						}
						else
						{
							setLabelValue("PROCESSOR - 2", this.label15);
							setMetroProgressBar(2, MetroColorStyle.Green, progressProc2);
							setLabelValue("BOOTLOADER MODE CONNECTED", this.lblP2US2);
							setLabelValue("FIRMWARE UPGRADE MODE", this.lblP2US3);
							setLabelValue("MEMORY ERASE INITIATED...", this.lblP2US4);
							setLabelValue("Please wait....", this.lblP2US5);
						}
						// Char A is sent only after the boot loader mode reply succeeds.
						ECUManager.Instance.SendingCharA();
					}
					catch (Exception exp)
					{
						if (logger.IsErrorEnabled)
						{
							logger.Error("Error in sending data", exp);
						}

						setStatusBarMsg("Error enabling in boot loader mode", true);
					}
				}
				else
				{
					CustomMessageBox.showBox("Firmware upgate mode not entered..", "Firmware Upgrade Failed..!");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Handles firmware update response
		 */
		private void firmwareUpdateResponseHandler(Object response)
		{
			try
			{
				SimpleCommandResponsetData _response = response as SimpleCommandResponsetData;
				// Both outcomes only show an error box, each with its own code; no command is sent
				// from here.
				if (_response.Success)
				{
					CustomMessageBox.showBox("Error code PTMT107", "Select file and click upgrade");
				}
				else
				{
					CustomMessageBox.showBox("Error code PTMT108", "Select file and click upgrade");
				}
			}
			catch (Exception exp)
			{
				if (logger.IsErrorEnabled)
				{
					logger.Error("Error in write response handler", exp);
				}
			}
		}

		/**
		 * Gets the results from context menu
		 * Does not do anything for now
		 * Invoked by ContextedForm close 
		 * */
		private void ContextFormResponce(Object data)
		{
		}

		/**
		 * gets the error messages from application
		 * 
		 */
		private void ErrorMessageHandler(object data)
		{
			// Counted on every error message, whether or not the ECU is connected.
			errorCount++;
			//Check if in connected state..
			if (ecuConnected)
			{
				//Disconnect the ECU 
				DisconnectFunction();
				// Cleared after DisconnectFunction so a following error skips the disconnect.
				ecuConnected = false;
			}
			//Show the error message in status
			setStatusBarMsg(data.ToString(), true);
		}

		/**
		 * Handles connection message
		 */
		private void ConnectionErrorMessageHandler(object data)
		{
            // We need to restart if an error occurs during connect or communication
            // Do not include check for connect.
           
			if (!isRestarting)
			{
				// The outer isRestarting check skips the lock once a restart is under way; the
				// inner check under syncObject lets only one of several racing errors start the
				// dialog thread. Inside, the connect button's click handler is called directly
				// with a null sender. isRestarting is never reset here, so later connection errors
				// are ignored until the restart.
				lock (syncObject)
				{
					//Disconnect ...
					btnConnect_Click(null, new EventArgs());
					setStatusBarMsg(data.ToString(), true);
					if (!isRestarting)
					{
						isRestarting = true;
						// We need to restart this thread since we cannot display message box in non gui threads
						// Setup the thread again
						Thread thread = new Thread(ShowCommunicationErrorDialog);
						// Windows Forms dialogs need a single-threaded apartment, so the thread is
						// set to STA before Start; calling SetApartmentState after Start would
						// throw.
						thread.SetApartmentState(ApartmentState.STA);
						thread.Start();
					}
				}
			}
		}

		/**
		 * Show the communication error dialog
		 */
		public void ShowCommunicationErrorDialog()
		{
			// The box offers only OK; when it returns OK, Application.Restart closes the
			// application and launches a new instance.
			DialogResult diaResult = MessageBox.Show("ECU Communication error. Please check the cable is connected properly!! R-Tune will now restart", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			if (diaResult == DialogResult.OK)
			{
				Application.Restart();
			}
		}
	}
}
