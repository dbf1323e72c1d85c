/*
 * Coordinates the local SQLite data and the remote service for setup, login, flushing and re-sync.
 * Most methods create a new GlobalHelper, UploadHelper or Webservice on each call and forward to
 * it, so an instance holds no state beyond the sQliteHelper field. Uploading runs through
 * UploadData: it first replays offline accepts, then builds one XML of pending data. It either
 * posts that XML whole or, when the size flag is set, hands off to UploadXMLInChnuks, which posts
 * per equipment, then attachment work orders one at a time, then the rest as one batch. Uploaded
 * local rows are deleted only after the service replies "success".
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using TALRIVIA.Models;
using TALRIVIA.Service_Access_Layer;
using TALRIVIA.DAL;
using TALRIVIA.DL;
using System.Threading.Tasks;

namespace TALRIVIA.BL
{
	public class GlobalManager
	{
		/// <summary>
		/// Replaced with a new instance by FlushData and InsertEq2Datbase; FlushData is the only
		/// method that uses it.
		/// </summary>
		SQliteHelperClass sQliteHelper;

		/// <summary>
		/// The connection and platform flag go to Common.Functions rather than to this instance, so
		/// the parameterless constructor relies on a connection set up earlier.
		/// </summary>
		public GlobalManager(string connection, int isAndroid = 0)
		{
			Common.Functions.SetConnection(connection, isAndroid);
		}

		public GlobalManager()
		{
		}

		internal void SetJson(string json)
		{
			GlobalHelper gh = new GlobalHelper();
			gh.SetJson(json);
		}

		public int CheckDummyDataInsert()
		{
			int retValue = 0;
			try
			{
				GlobalHelper _objGlobalHelper = new GlobalHelper();
				// If the helper throws, the catch below also yields 0, so a failure looks the same
				// as a 0 result.
				retValue = _objGlobalHelper.CheckDummyDataInsert();

			}
			catch (Exception ex)
			{
				retValue = 0;
			}
			return retValue;
		}

		public void CreateEQTDatabase()
		{
			// Any exception thrown while creating the database is caught and discarded, so the
			// caller gets no failure signal.
			try
			{
				GlobalHelper _objGlobalHelper = new GlobalHelper();
				_objGlobalHelper.CreateEQTDatabase();

			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Method to call the login web service
		/// </summary>    
		public async Task<string> CallLoginWebService(LoginParameter loginParameter)
		{
			GlobalHelper gh = new GlobalHelper();
			LoginResponse objloginResponse = await new TALRIVIA.Service_Access_Layer.Webservice().CallLoginWebService(loginParameter);
			// There are three outcomes: an exact, case-sensitive "success" stores the login
			// through InsertLoginData and returns its result; any other non-blank message is
			// returned as is; a null response or blank message gives "failed".
			if (objloginResponse != null && !string.IsNullOrWhiteSpace(objloginResponse.ErrorMessage))
			{
				if (objloginResponse.ErrorMessage.Equals("success"))
					return gh.InsertLoginData(objloginResponse, true);
				return objloginResponse.ErrorMessage;
			}
			return "failed";
		}

		public void FlushData()
		{
			sQliteHelper = new SQliteHelperClass();

			// On the first exception the remaining truncations and DropViews are skipped,
			// RollbackTranscation is called and the error is logged rather than rethrown.
			try
			{
				sQliteHelper.TruncateTable<GroupEq>();
				sQliteHelper.TruncateTable<DownWO>();
				sQliteHelper.TruncateTable<DownTimeWorkOrder>();
				sQliteHelper.TruncateTable<TaskPro>();
				sQliteHelper.TruncateTable<WorkOrder>();
				sQliteHelper.TruncateTable<DPCWorkOrder>();
				sQliteHelper.TruncateTable<EmployeeWO>();
				sQliteHelper.TruncateTable<ServiceArea>();
				sQliteHelper.TruncateTable<Building>();
				sQliteHelper.TruncateTable<Department>();
				sQliteHelper.TruncateTable<EqDeviceInclusion>();
				sQliteHelper.TruncateTable<PO>();
				sQliteHelper.TruncateTable<Shifts>();
				sQliteHelper.TruncateTable<Campus>();
				sQliteHelper.TruncateTable<Contract>();
				sQliteHelper.TruncateTable<Component>();
				sQliteHelper.TruncateTable<EquipmentInventory>();
				sQliteHelper.TruncateTable<GroupWorkOrder>();
				sQliteHelper.TruncateTable<PartWorkOrder>();
				sQliteHelper.TruncateTable<DEFText>();
				sQliteHelper.TruncateTable<Employee>();
				sQliteHelper.TruncateTable<EquipmentClass>();
				sQliteHelper.TruncateTable<EquipmentModel>();
				sQliteHelper.TruncateTable<Subcodes>();
				sQliteHelper.TruncateTable<Units>();
				sQliteHelper.TruncateTable<Wing>();
				sQliteHelper.TruncateTable<ProcedureType>();
				sQliteHelper.TruncateTable<Room>();
				sQliteHelper.TruncateTable<Space>();
				sQliteHelper.TruncateTable<Vendors>();
				sQliteHelper.TruncateTable<WOAttachment>();
				sQliteHelper.TruncateTable<Talrivia.Models.TaskWo>();
				sQliteHelper.TruncateTable<TesterWo>();
			    sQliteHelper.TruncateTable<EquipmentSystem>();
				sQliteHelper.TruncateTable<EquipmentType>();
				sQliteHelper.TruncateTable<Floor>();
				sQliteHelper.TruncateTable<Groups>();
				sQliteHelper.TruncateTable<Location>();
				sQliteHelper.TruncateTable<WOCodes>();
				sQliteHelper.TruncateTable<WOStatus>();
				sQliteHelper.TruncateTable<Procedure>();
				sQliteHelper.TruncateTable<MTask>();
				sQliteHelper.TruncateTable<MTSpecial>();
				sQliteHelper.TruncateTable<Parts>();
				sQliteHelper.TruncateTable<WOPriority>();
				sQliteHelper.TruncateTable<WOType>();
				sQliteHelper.TruncateTable<BillingCodes>();
				sQliteHelper.TruncateTable<FdaDPC>();
				sQliteHelper.TruncateTable<DeclineReason>();
				sQliteHelper.TruncateTable<MIntervals>();
				sQliteHelper.TruncateTable<Outcome>();
				sQliteHelper.TruncateTable<EquipmentRequired>();
				sQliteHelper.TruncateTable<PartRequestType>();
				sQliteHelper.TruncateTable<MtSchedEqinvFrequency>();
				sQliteHelper.TruncateTable<MtSchedEqinvPartsSchedule>();
				sQliteHelper.TruncateTable<MtSchedEqinvPm>();
				sQliteHelper.TruncateTable<MtSchedEqModelFrequency>();
				sQliteHelper.TruncateTable<MtSchedEqModelPartsSchedule>();
				sQliteHelper.TruncateTable<MtSchedEqTypeFrequency>();
				sQliteHelper.TruncateTable<MtSchedGroupsFrequency>();
				sQliteHelper.TruncateTable<MtSchedGroupsPm>();
				sQliteHelper.TruncateTable<MtSchedMprocFrequency>();
				sQliteHelper.TruncateTable<EqModelPartsList>();
				sQliteHelper.TruncateTable<EqContract>();
				sQliteHelper.TruncateTable<EqinvPartsList>();
				sQliteHelper.TruncateTable<OwnerShip>();
				sQliteHelper.TruncateTable<DynamicLabelTALRIVIA>();
				sQliteHelper.TruncateTable<DynamicLabelTordatix>();
				sQliteHelper.TruncateTable<PtRequest>();
				sQliteHelper.TruncateTable<PtRequestParts>();
				sQliteHelper.TruncateTable<PartRequisition>();
				sQliteHelper.TruncateTable<PtRequisitionParts>();
				sQliteHelper.TruncateTable<PtRequestLinker>();
				sQliteHelper.TruncateTable<ConfigurableCharts>();
				sQliteHelper.TruncateTable<EQImage>();
				sQliteHelper.TruncateTable<Category>();
				sQliteHelper.TruncateTable<Specific>();
				sQliteHelper.TruncateTable<HistoryHourList>();
                sQliteHelper.TruncateTable<AreaType>();

                // Views are dropped only after every truncation above has succeeded.
                sQliteHelper.DropViews();
			}
			catch (Exception ex)
			{
				sQliteHelper.RollbackTranscation();
				Common.Constants.PrintErrorMessage(ex);
			}
		}

		public void InsertEq2Datbase(int _count)
		{
			sQliteHelper = new SQliteHelperClass();
		}

		/// <summary>
		/// Upload Xml to the service and delete the uploaded data
		/// </summary>
		/// <param name="objLoginParameter"></param>
		/// <returns></returns>
		public async Task<(List<string> lstEquipment, List<string> lstWorkOrder, string uploadStatus)> UploadData(LoginParameter objLoginParameter)
		{
			UploadHelper objReSyncs = new UploadHelper();
			StringBuilder resultXML = new StringBuilder();
			List<string> lstEquipment = null;
			List<string> lstWorkOrder = null;
			string response = string.Empty;
			try
			{
				// Work orders accepted offline go through the accept call first; the upload sends no accept.
				foreach (var workOrder in new WorkOrderManager().GetWorkOrderList(new ViewModel.VMFilterCriteria { AssignEngineerId = objLoginParameter.EmployeeID, WoListCount = int.MaxValue }).Where(c => c.IsAccept == 1 && c.IsNetworkConnectivity))
				{
					// WoListCount is int.MaxValue so the whole list for the engineer is fetched.
					// Each accept is awaited in turn, and an exception here jumps to the catch
					// below before any XML is built.
					await new WorkOrderManager().AcceptWorkorderAsync(objLoginParameter.EmployeeID, workOrder.GroupWoId, objLoginParameter);
				}
				int getXMLUploadSize = ((new SettingHelper().GetSettings()).XMLUploadSize);
				(StringBuilder xml, bool isUploadSizeExceded) = objReSyncs.GenerateUploadXML(0, null, null, null);
				resultXML = xml;
				#region Size is greater then 5 mb/setting less then available data
				// GenerateUploadXML(0, null, null, null) covers all pending data. When its flag
				// says the size was exceeded, this XML is not sent, and the chunked path builds
				// smaller pieces instead.
				if (isUploadSizeExceded)
				{
					//Upload Xml and Delete the uploaded equipement and work orders.
					(lstEquipment, lstWorkOrder, response) = await UploadXMLInChnuks(objReSyncs, objLoginParameter, getXMLUploadSize);

				}
				#endregion
				else
				{
					#region Upload remaining xml
					// This branch sends everything in one call. Only an exact "success" deletes
					// the locally created data; any other reply keeps the data for a later run.
					// Both lists stay null here, so callers must handle null as well as empty
					// lists.
					response = await new Webservice().CallUploadWebService(resultXML, objLoginParameter);
					if (response.Equals("success"))
					{
						//delete locally created data
						TALRIVIA.DL.EQ2Database eQ2Database = new DL.EQ2Database();
						eQ2Database.DeleteLocallyCreatedData();
					}
					#endregion
				}
			}
			catch (Exception ex)
			{
				// Any exception replaces the status with this fixed message. The lists are
				// returned as null because they are assigned only when the chunked call returns.
				response = "Error occurred while uploading data.";
				Common.Constants.PrintErrorMessage(ex);
			}
			return (lstEquipment, lstWorkOrder, response);
		}

		/// <summary>
		/// Upload Data in Chunk base on the equipements
		/// </summary>
		/// <param name="uhXMLUpload"></param>
		/// <param name="objLoginParameter"></param>
		/// <param name="getXMLUploadSize"></param>
		/// <returns></returns>
		private async Task<(List<string> lstEquipment, List<string> lstWorkOrder, string uploadStatus)> UploadXMLInChnuks(UploadHelper uhXMLUpload, LoginParameter objLoginParameter, int getXMLUploadSize)
		{
			// These lists collect equipment control numbers and work order numbers that were not
			// uploaded. The returned response is only the last call's reply: if one equipment
			// chunk fails and the final batch succeeds, the result is "success" while
			// lstFailedEquipment still names that equipment.
			List<string> lstFailedEquipment = new List<string>();
			List<string> lstFailedWorkOrder = new List<string>();
			var eqinvList = uhXMLUpload.GetEquipments();
			// The loop walks this copy while items are removed from eqinvList. Removing from the
			// list being indexed would shift positions and skip entries.
			List<EquipmentInventory> newEqinvList = eqinvList.ToList();
			var workorderList = uhXMLUpload.GetWorkOrders();
			var groupWoList = uhXMLUpload.GetGroupWo(workorderList.Select(s => s.WorkOrderId).ToArray());
			// If there is no equipment and no work order, no upload call is made and "failed" is
			// returned.
			string response = "failed";

			// When the check fails, nothing is uploaded or deleted and both lists come back empty.
			if (await Common.Constants.IDevice.CheckConnectivity())
			{
				EQ2Database objDatabase = new EQ2Database();
				#region New equipment records from Rest data
				if (eqinvList != null && eqinvList.Count > 0)
				{
					for (int index = 0; index < newEqinvList.Count; index++)
					{
						// Collects the link rows for this equipment and the pending work orders
						// they reference, so the equipment and its work orders go in one XML.
						var groupEqWO = groupWoList.Where(g => g.EquipmentId == newEqinvList[index].EquipmentId)
								.ToList();
						var workOrder = workorderList.Where(w => groupEqWO
																.Select(s => s.WorkOrderId)
																.Contains(w.WorkOrderId))
													.ToList();
						(StringBuilder xmlToUpload, bool isUploadSizeExceded) = uhXMLUpload.GenerateUploadXML(newEqinvList[index].EquipmentId, workOrder.Select(s => s.WorkOrderId).ToArray());
						// An oversize chunk is never sent. The equipment is marked failed, and the
						// else branch below marks its linked work orders failed.
						if (!isUploadSizeExceded)
						{
							response = await new Webservice().CallUploadWebService(xmlToUpload, objLoginParameter);
							if (response == "success")
							{
								// Local equipment is deleted only after the service accepts this
								// chunk.
								objDatabase.DeleteEquipment(newEqinvList[index].EquipmentId);
							}
							else
							{
								lstFailedEquipment.Add(newEqinvList[index].ControlNumber);
								// Numbers are stored without dashes: a WONumber whose string form
								// is "12-34" is recorded as "1234".
								lstFailedWorkOrder.AddRange(workOrder.Select(c => c.WONumber.ToString().Replace("-", string.Empty)));
							}
						}
						else
						{
							lstFailedEquipment.Add(newEqinvList[index].ControlNumber);
							response = "failed";
						}

						// response holds this chunk's result; an oversize chunk sets it to
						// "failed".
						if (!string.IsNullOrWhiteSpace(response) && response == "success")
						{
							//Remove the uploaded work orders from the rest data
							workOrder.ForEach(action: c =>
							{
								// Work orders that were uploaded are taken out of workorderList so
								// the single and batch sections below do not send them again.
								workorderList.Remove(c);
							});
						}
						else
						{
							// If the chunk failed or was too large, its linked work orders leave
							// workorderList and are recorded as failed, so this run does not retry
							// them.
							groupEqWO.ForEach(action: c =>
							{
								// Skips a linked work order that is not in the list, for example
								// when it was already removed for an earlier equipment.
								var wo = workorderList.FirstOrDefault(w => c.WorkOrderId == w.WorkOrderId);
								if (wo == null) return;
								workorderList.Remove(wo);
								lstFailedWorkOrder.Add(wo.WONumber.ToString().Replace("-", string.Empty));
							});
						}
						//Remove the equipment from the list
						eqinvList.Remove(newEqinvList[index]);
					}
				}
				#endregion
				#region Remaining single WO
				if (workorderList != null && workorderList.Count > 0)
				{
					// Each attachment work order that was created locally is sent alone. Every
					// item leaves workorderList whatever the outcome, and only a successful call
					// deletes it locally. The loop walks a ToList copy, so these removals are
					// allowed.
					var singleWorkOrder = workorderList.Where(c => c.IsAttchment && c.IsLocallyCreated).ToList();
					foreach(WorkOrder item in singleWorkOrder)
					{
						(var xmlsinglewo, bool isUploadSizeExceded1) = uhXMLUpload.GenerateUploadXML(-1, new List<int> { item.WorkOrderId }.ToArray());
						if (!isUploadSizeExceded1)
						{
							response = await new Webservice().CallUploadWebService(xmlsinglewo, objLoginParameter);
							if (response == "success")
							{
								objDatabase.DeleteWorkOrder(item.WorkOrderId);
								workorderList.Remove(item);
							}
							else
							{
								workorderList.Remove(item);
								lstFailedWorkOrder.Add(item.WONumber.ToString().Replace("-", string.Empty));
							}
						}
						else
						{
							workorderList.Remove(item);
							lstFailedWorkOrder.Add(item.WONumber.ToString().Replace("-", string.Empty));
						}
					}

					// All remaining attachment work orders; ones sent without error in the loop
					// above were already removed from workorderList.
					var singleWorkOrder2 = workorderList.Where(c => c.IsAttchment).ToList();
					// The first loop removed every attachment work order that was created locally,
					// so this pass handles attachment work orders that were not created locally.
					foreach(WorkOrder item in singleWorkOrder2)
					{
						(var xmlsinglewo, bool isUploadSizeExceded1) = uhXMLUpload.GenerateUploadXML(-1, new List<int> { item.WorkOrderId }.ToArray());
						if (!isUploadSizeExceded1)
						{
							response = await new Webservice().CallUploadWebService(xmlsinglewo, objLoginParameter);
							if (response == "success")
							{
								objDatabase.DeleteWorkOrder(item.WorkOrderId);
								workorderList.Remove(item);
							}
							else
							{
								workorderList.Remove(item);
								lstFailedWorkOrder.Add(item.WONumber.ToString().Replace("-", string.Empty));
							}
						}
						else
						{
							workorderList.Remove(item);
							lstFailedWorkOrder.Add(item.WONumber.ToString().Replace("-", string.Empty));
						}
					}
				}
                #endregion
                // Whatever is left, namely work orders without attachments that were not linked to
                // an uploaded equipment, goes in one call. If this call fails, nothing is added to
                // the failed lists; only the response shows it.
                if ((eqinvList != null && eqinvList.Count > 0) || (workorderList != null && workorderList.Count > 0))
				{
					(StringBuilder xmlToUploadRest, bool isUploadSizeExceded1) = uhXMLUpload.GenerateUploadXML(0, null, eqinvList.Select(c => c.EquipmentId).ToArray(), workorderList.Select(c => c.WorkOrderId).ToArray());
					response = await new Webservice().CallUploadWebService(xmlToUploadRest, objLoginParameter);
					if (response.Equals("success"))
					{
						//from the uploaded record delete the data
						if (eqinvList != null && eqinvList.Count > 0)
						{
							// After success, only rows flagged IsLocallyCreated are deleted; other
							// rows in the batch are sent but kept locally.
							eqinvList.Where(c => c.IsLocallyCreated).ToList()
									 .ForEach(action: c =>
									 {
										 objDatabase.DeleteEquipment(c.EquipmentId);
									 });
						}
						if (workorderList != null && workorderList.Count > 0)
						{
							workorderList.Where(c => c.IsLocallyCreated).ToList()
										 .ForEach(action: c =>
										 {
											 objDatabase.DeleteWorkOrder(c.WorkOrderId);
										 });
						}
					}
				}
			}
			else
			{
				// Returned together with the two empty lists.
				response = "No internet connection to Re-sync the data.";
			}
			return (lstFailedEquipment, lstFailedWorkOrder, response);
		}

		/// <summary>
		/// Check if device is shared
		/// </summary>
		/// <returns></returns>
		public bool CheckDeviceShared()
		{
			GlobalHelper _objGlobalHelper = new GlobalHelper();
			return _objGlobalHelper.CheckDeviceShared();
		}

		/// <summary>
		/// Check if it is session time out
		/// </summary>
		/// <returns></returns>
		public bool ISSessionTimeOut(int CorpId)
		{
			GlobalHelper _objGlobalHelper = new GlobalHelper();
			return _objGlobalHelper.ISSessionTimeOut(CorpId);
		}

		//Get web service URL 
		public string GetWebURLFromDB()
		{
			GlobalHelper _objGlobalHelper = new GlobalHelper();
			return _objGlobalHelper.GetWebURLFromDB();
		}

		public SettingsInfo GetWebURLObjFromDB()
		{
			return new GlobalHelper().GetWebURLObjFromDB();
		}

		internal Features GetDateTimeFormat()
		{
			return new GlobalHelper().GetDateTimeFormat();
		}

		//Update web service URL 
		public void InsertOrUpdateWebServiceURL(SettingsInfo objWebUrl)
		{
			GlobalHelper _objGlobalHelper = new GlobalHelper();
			_objGlobalHelper.InsertOrUpdateURL(objWebUrl);
		}

		public void FlushLoginData()
		{
			GlobalHelper _objGlobalHelper = new GlobalHelper();
			_objGlobalHelper.FlushLoginData();
		}

		internal string AcceptDeclineWOXML(int groupWorkId, int accepet_decline_status, int AssignId)
		{
			UploadHelper objClsUploadNoSync = new UploadHelper();
			// Builds the accept/decline XML only; the caller is responsible for sending it.
			return objClsUploadNoSync.GetWOXml(groupWorkId, accepet_decline_status, AssignId);
		}

		internal async Task<string> AcceptFetchingPendingWOXMLAsync(int workorderid, int empid, string token)
		{
			StringBuilder strbuilder = new StringBuilder();
			UploadHelper objClsUploadNoSync = new UploadHelper();
			strbuilder = objClsUploadNoSync.GenerateXMLAcceptPendingWO(workorderid, empid);
			// Sends XML built for this work order and employee, and returns the service's raw
			// reply string without interpreting it.
			string res = await new Webservice().CallAcceptPendingWOList(workorderid, strbuilder, token);

			return res;
		}

		internal async Task<string> FetchingPendingWOXMLAsync(int EquipmentId, string token)
		{
			StringBuilder strbuilder = new StringBuilder();
			UploadHelper objClsUploadNoSync = new UploadHelper();
			strbuilder = objClsUploadNoSync.GenerateXMLPendingWO(EquipmentId);
			// Same flow as the accept call above, keyed by equipment, with no employee in the
			// generated XML.
			string res = await new Webservice().CallPendingWOList(EquipmentId, strbuilder, token);

			return res;
		}

		internal void DeleteAfterSync(DownloadList downloadList)
		{
			GlobalHelper _objGlobalHelper = new GlobalHelper();
			_objGlobalHelper.DeleteAfterSync(downloadList);
		}
		public void UpgradeDatabaseIfNecessary()
		{
			GlobalHelper _objGlobalHelper = new GlobalHelper();
			_objGlobalHelper.UpgradeDatabaseIfNecessary();
		}
		public async Task<WOAccess> CallCheckAcceptAsync(int crop_id, int wo, LoginParameter loginParameter)
		{
			return await new Webservice().CallCheckWOAccess(crop_id, wo, loginParameter);
		}
	}
}
