/*
 * Schedules the tray app's background work on three System.Threading timers: polling for a popup
 * request file every 3 seconds, downloading and merging portal items from the server, and raising
 * reminders. Callbacks run on thread-pool threads, so they hand work on the shared objNotifyWindow
 * to its UI thread through BeginInvoke. A download signs in to get the item XML, stores it, merges
 * items not yet in the local file by portalid and messageid, and stamps new rows with an arrival
 * time. Both the download and popup-file callbacks also prune submitted rows older than
 * IntervalDelete days. clsNotifyIcon derives from this class and starts and stops the timers as
 * the user signs in and out.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Threading;

namespace AutoFillWebForm
{
	public class clsTimer
	{
		/// <summary>
		/// Shared with clsNotifyIcon, which may swap in new instances. It is created here so the
		/// callbacks have a window to marshal onto from the start.
		/// </summary>
		protected clsTaskBarNotifier objNotifyWindow = null;
		protected System.Threading.Timer objTimer = null;
		protected System.Threading.Timer objTimerDownload = null;
		protected  System.Threading.Timer objTimerShowPopup = null;

		public clsTimer()
		{
			objNotifyWindow = new clsTaskBarNotifier();
		}

		public void StartTimer()
		{
			// The timers are created stopped (-1, -1) and armed afterwards with Change, so no
			// callback can run before its field has been assigned.
			objTimer = new System.Threading.Timer(new System.Threading.TimerCallback(TimerFire), null, -1, -1);
			objTimerShowPopup = new System.Threading.Timer(new System.Threading.TimerCallback(TimerShowPopup), null, -1, -1);
			objTimerDownload = new System.Threading.Timer(new System.Threading.TimerCallback(TimerFireDownload), null, -1, -1);
			// Downloads every IntervalServer * IntervalType seconds.
			objTimerDownload.Change((long)(Convert.ToDouble(clsApp.IntervalServer) * clsApp.IntervalType * 1000d), (long)(Convert.ToDouble(clsApp.IntervalServer) * clsApp.IntervalType * 1000d));
			// Polls for the show-popup file at once and then every 3000 ms.
			objTimerShowPopup.Change(0, 3000);

			if (clsApp.Reminder == "-1")
			{
				objTimer.Change(-1, -1);
			}
			else
			{
				// Unlike the Preferences path, this fires the first reminder at once (due time 0),
				// then every Reminder * IntervalType seconds.
				objTimer.Change(0L, (long)(Convert.ToDouble(clsApp.Reminder) * clsApp.IntervalType * 1000d));
			}
		}

		public void StopTimer()
		{
			if (objTimer != null)
			{
				objTimer.Change(-1, -1);
				// Nulled so that the Preferences handler's null checks see the stopped state.
				objTimer = null;
			}

			if (objTimerDownload != null)
			{
				objTimerDownload.Change(-1, -1);
				objTimerDownload = null;
			}
		}

		public void TimerFire(object state)
		{ 
			try
			{
				if (clsApp.IsSignIn)
				{
					if (!clsApp.HidePopUp)
					{
						if (objNotifyWindow != null)
						{
							// A popup is shown only when none is on screen or the current one is
							// leaving; otherwise this tick only flushes memory.
							if (objNotifyWindow.Visible == false || (objNotifyWindow.TaskBarState == clsTaskBarNotifier.TaskbarStates.Disappearing) || (objNotifyWindow.TaskBarState == clsTaskBarNotifier.TaskbarStates.Hidden))
							{
								object [] objParam = { null, System.EventArgs.Empty };
								// Runs on a thread-pool thread, so ShowNotifyPopupWindow is queued
								// on the window's UI thread with a null sender and empty
								// EventArgs.
								objNotifyWindow.BeginInvoke(new EventHandler(ShowNotifyPopupWindow), objParam);
							}
							else
							{
								clsMemoryManagement.FlushMemory();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				clsApp.ShowErrorMessage(ex.ToString());
			}
		}

		public void TimerShowPopup(object state)
		{
			try
			{
				// IsUpdateFile makes overlapping 3-second ticks skip while one is still working.
				// It is cleared on the normal path and in the catch.
				if (clsApp.ReadShowPopupFile() && !clsApp.IsUpdateFile)
				{
					clsApp.IsUpdateFile = true;
					if (clsApp.IsSignIn)
					{
						try
						{
							// Deleting the request file keeps later ticks from handling it again,
							// and a failure is only logged. When the user is not signed in, the
							// file is kept and only the flag is released.
							clsApp.DeleteShowPopupFile();
						}
						catch (Exception ex)
						{
							clsApp.LogError(ex);
						}

						DataSet objDataSet = (DataSet)clsApp.ReadXmlFile(false, true, true);
						bool isPopupWrite = false;
						if (objDataSet.Tables.Count > 0)
						{
							if (objDataSet.Tables["portal"].Rows.Count > 0)
							{
								// Only submitted rows are pruned. For example, with IntervalDelete
								// 7, a row submitted eight days ago is removed while one from six
								// days ago stays. Select returns an array, so rows can be removed
								// from the table while looping over it.
								DataRow[] objDRow = objDataSet.Tables["portal"].Select("isSubmitted='true'");
								foreach (DataRow objDR in objDRow)
								{
									if (Convert.ToDateTime(objDR["dtSubmit"]) < DateTime.Now.AddDays(-Convert.ToInt32(clsApp.IntervalDelete)))
									{
										objDataSet.Tables["portal"].Rows.Remove(objDR);
										isPopupWrite = true;
									}
								}

								if (isPopupWrite)
								{
									clsApp.WriteXmlFile(false, true, objDataSet, null, true);
								}
							}
						}
						objDataSet.Dispose();

						// The popup is shown after this download whether or not any items arrived.
						Download();

						if (objNotifyWindow != null)
						{
							object[] objParam = { null, System.EventArgs.Empty };
							objNotifyWindow.BeginInvoke(new EventHandler(ShowPopupWindow), objParam);
						}
					}
					clsApp.IsUpdateFile = false;
				}
			}
			catch (Exception ex)
			{
				clsApp.LogError(ex);
				clsApp.IsUpdateFile = false;
			}  
		}

		public void TimerFireDownload(object state)
		{
			try
			{
				if (clsApp.IsSignIn)
				{
					DataSet objDataSet = (DataSet)clsApp.ReadXmlFile(false, true, true);
					bool isPopupWrite = false;
					if (objDataSet.Tables.Count > 0)
					{
						if (objDataSet.Tables["portal"].Rows.Count > 0)
						{
							DataRow[] objDRow = objDataSet.Tables["portal"].Select("isSubmitted='true'");
							foreach (DataRow objDR in objDRow)
							{
								if (Convert.ToDateTime(objDR["dtSubmit"]) < DateTime.Now.AddDays(-Convert.ToInt32(clsApp.IntervalDelete)))
								{
									objDataSet.Tables["portal"].Rows.Remove(objDR);
									isPopupWrite = true;
								}
							}

							if (isPopupWrite)
							{
								clsApp.WriteXmlFile(false, true, objDataSet, null, true);
							}
						}
					}
					objDataSet.Dispose();

					// Download is called first, so it runs even when pruning already rewrote the
					// file. The popup appears when items were merged or rows were pruned.
					if (Download() || isPopupWrite)
					{
						if (!clsApp.HidePopUp)
						{
							if (objNotifyWindow != null)
							{
								object[] objParam = { null, System.EventArgs.Empty };
								objNotifyWindow.BeginInvoke(new EventHandler(ShowNotifyPopupWindow), objParam);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				clsApp.ShowErrorMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Runs on the UI thread via BeginInvoke and hides any current popup before showing it
		/// again.
		/// </summary>
		public void ShowNotifyPopupWindow(object sender, EventArgs e)
		{
			if (objNotifyWindow != null)
			{
				objNotifyWindow.Hide();
				objNotifyWindow.Show("", "", 500, 2073600000, 500, false);
				clsMemoryManagement.FlushMemory();
			}
		}

		public void ShowPopupWindow(object sender, EventArgs e)
		{
			if (objNotifyWindow != null)
			{
				objNotifyWindow.Hide();
				objNotifyWindow.Show("", "", 500, 2073600000, 500, false);
				clsMemoryManagement.FlushMemory();
			}
		}

		/// <summary>
		/// Returns true when items were added or the merged file was seeded from the download, and
		/// false on an empty or error response.
		/// </summary>
		private bool Download()
		{
			XmlDocument objXmlDocument = new XmlDocument();
			// With no resolver, the server XML cannot pull in external DTDs or entities.
			objXmlDocument.XmlResolver = null;
			string strXMLDoc = clsAuthentication.SignIn(clsApp.Username, clsApp.Password);

			if (strXMLDoc != string.Empty)
			{
				objXmlDocument.InnerXml = strXMLDoc;
				XmlNode errorNumberNode = objXmlDocument.SelectSingleNode("items/errornumber");
				XmlNode errorMessageNode = objXmlDocument.SelectSingleNode("items/errormessage");

				// A reply carrying both errornumber and errormessage is treated as an error.
				// Number 1 shows the message unless popups are hidden, 2 is silent, and in every
				// such case nothing is stored.
				if (errorNumberNode != null && errorMessageNode != null)
				{
					switch (errorNumberNode.InnerText)
					{
						case "1":
							if (!clsApp.HidePopUp)
							{
								clsApp.ShowErrorMessage(errorMessageNode.InnerText);
							}
							break;
						case "2":
							break;
					}

					errorMessageNode = null;
					errorNumberNode = null;
					objXmlDocument = null;

					return false;
				}
				else
				{
					// The download is written with the same flags it is read back with just below,
					// as the copy to merge.
					clsApp.WriteXmlFile(true, false, null, objXmlDocument, false);
					errorMessageNode = null;
					errorNumberNode = null;
					objXmlDocument = null;
				}
			}
			else
			{
				return false;
			}

			objXmlDocument = (XmlDocument)clsApp.ReadXmlFile(true, false, false);
			XmlDocument objXmlDocumentLocal;
			try
			{
				// If the merged copy cannot be read, the catch seeds it from the download.
				objXmlDocumentLocal = (XmlDocument)clsApp.ReadXmlFile(true, false, true);
			}
			catch
			{
				clsApp.WriteXmlFile(true, false, null, objXmlDocument, true);
				// Rewritten as a DataSet, so that the new rows get their arrival time.
				clsApp.WriteXmlFile(false, true, (DataSet)clsApp.ReadXmlFile(false, true, true), null, true);
				objXmlDocumentLocal = null;
				objXmlDocument = null;

				return true;
			}

			XmlNodeList objXmlNodeList = objXmlDocument.SelectNodes("NewDataSet/items/portal");
			XmlNodeList objXmlLocalNodeList = objXmlDocumentLocal.SelectNodes("NewDataSet/items/portal");

			// When the merged file is empty, the download becomes the merged file as it stands,
			// and its rows get their arrival time as they are rewritten as a DataSet.
			if (objXmlLocalNodeList.Count == 0)
			{
				clsApp.WriteXmlFile(true, false, null, objXmlDocument, true);
				clsApp.WriteXmlFile(false, true, (DataSet)clsApp.ReadXmlFile(false, true, true), null, true);
				objXmlLocalNodeList = null;
				objXmlNodeList = null;

				objXmlDocumentLocal = null;
				objXmlDocument = null;

				return true;
			}
			else
			{
				bool isCreate = false;

				foreach (XmlNode objXMLNode in objXmlNodeList)
				{
					XmlNode objXMLMessage = objXMLNode.SelectSingleNode("messageid");
					bool isNew = true;
					// A downloaded item counts as known when both portalid and messageid match a
					// local item, so the scan costs downloaded × local comparisons.
					foreach (XmlNode objXMLLocalNode in objXmlLocalNodeList)
					{
						XmlNode objXMLLocalMessage = objXMLLocalNode.SelectSingleNode("messageid");
						if (objXMLNode.Attributes["portalid"].Value == objXMLLocalNode.Attributes["portalid"].Value && objXMLMessage.InnerText == objXMLLocalMessage.InnerText)
						{
							isNew = false;
							break;
						}
					}

					if (isNew)
					{
						clsApp.LocalInUse = true;
						// Only the inner XML and the name, url and portalid attributes are copied
						// into the local node; other attributes on the downloaded node are
						// dropped.
						XmlNode objXMLAddNode = objXmlDocumentLocal.CreateElement("portal");
						objXMLAddNode.InnerXml = objXMLNode.InnerXml;
						XmlAttribute objXMLAttributeNew = objXmlDocumentLocal.CreateAttribute("name");
						objXMLAttributeNew.Value = objXMLNode.Attributes["name"].Value;
						objXMLAddNode.Attributes.Append(objXMLAttributeNew);
						objXMLAttributeNew = objXmlDocumentLocal.CreateAttribute("url");
						objXMLAttributeNew.Value = objXMLNode.Attributes["url"].Value;
						objXMLAddNode.Attributes.Append(objXMLAttributeNew);
						objXMLAttributeNew = objXmlDocumentLocal.CreateAttribute("portalid");
						objXMLAttributeNew.Value = objXMLNode.Attributes["portalid"].Value;
						objXMLAddNode.Attributes.Append(objXMLAttributeNew);

						objXmlDocumentLocal.SelectSingleNode("NewDataSet/items").AppendChild(objXMLAddNode);
						isCreate = true;
					}
				}

				if (isCreate)
				{
					clsApp.LocalInUse = false;
					clsApp.WriteXmlFile(true, false, null, objXmlDocumentLocal, true);
				}

				objXmlLocalNodeList = null;
				objXmlNodeList = null;

				objXmlDocumentLocal = null;
				objXmlDocument = null;

				DataSet objDataSet = (DataSet)clsApp.ReadXmlFile(false, true, true);
				if (objDataSet.Tables.Count > 0)
				{
					// Missing tracking columns are added so that files without them still load.
					// Rows with no dtArrive are the newly merged ones: they get the current time,
					// no submit date and isSubmitted false.
					if (!objDataSet.Tables["portal"].Columns.Contains("dtArrive"))
					{
						objDataSet.Tables["portal"].Columns.Add("dtArrive", typeof(System.DateTime));
					}
					if (!objDataSet.Tables["portal"].Columns.Contains("dtSubmit"))
					{
						objDataSet.Tables["portal"].Columns.Add("dtSubmit", typeof(System.DateTime));
					}
					if (!objDataSet.Tables["portal"].Columns.Contains("isSubmitted"))
					{
						objDataSet.Tables["portal"].Columns.Add("isSubmitted", typeof(System.Boolean));
					}

					foreach (DataRow objDR in objDataSet.Tables["portal"].Rows)
					{
						if (objDR["dtArrive"] == System.DBNull.Value)
						{
							objDR["dtArrive"] = DateTime.Now;
							objDR["dtSubmit"] = System.DBNull.Value;
							objDR["isSubmitted"] = false;
						}
					}

					clsApp.WriteXmlFile(false, true, objDataSet, null, true);
					objDataSet.Dispose();
				}

				clsMemoryManagement.FlushMemory();
				// The DataSet pass above runs even when nothing was added, but only isCreate
				// decides the result.
				return isCreate;
			}
		}
	}
}
