/*
 * Fills the local SQLite database with fixed lookup data in a single transaction. It first stamps
 * the settings row with the current time, then parses an embedded XML block of device-problem
 * codes into FdaDPC rows. After that it inserts hard-coded lists of down-time codes, decline
 * reasons, maintenance intervals, outcomes, equipment field flags, two label sets and chart
 * toggles. Every write uses the shared connection between BeginTransaction and Commit, so the
 * batches persist together; if any step throws, Rollback undoes all of them and the error is only
 * printed. Most ids come from enum casts, so the enums and these rows must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALRIVIA.BL;
using System.Linq.Expressions;
using SQLite;
using TALRIVIA.Models;
using System.Xml;
using TALRIVIA.Common;


namespace TALRIVIA.DL
{
    internal partial class EQ2Database
    {

        #region System Dummmy data
        /// <summary>
        /// Writes every seed batch in a fixed order inside one transaction and returns nothing. The
        /// settings table must already hold a row, because the first step updates it rather than
        /// inserting one. Calling the method again inserts the same lists a second time. Whether
        /// that fails or stores duplicate rows depends on the keys declared on each model, and a
        /// failure rolls back the whole run. The empID argument is not read anywhere in the body.
        /// </summary>
        internal 
        void InsertDummyData(int empID)
        {
            // The try also covers BeginTransaction and the settings lookup. An exception from any
            // statement up to Commit therefore reaches the single catch below, which rolls
            // everything back instead of leaving a half-seeded database.
            try
            {
                // Opens the outer transaction that all later Update and InsertAll calls join.
                // Nothing written after this point becomes permanent until Commit at the end, and
                // the catch relies on this to discard every batch at once.
                connection.BeginTransaction();
                // SQLite-net's FirstOrDefault returns the first row the query yields, or null when
                // the table is empty. There is no ordering, so with several rows the one chosen is
                // whichever the engine returns first. With an empty table the next line throws a
                // NullReferenceException, and the catch rolls the transaction back.
                SettingsInfo objSettings = connection.Table<SettingsInfo>().FirstOrDefault();
                // Uses local time from DateTime.Now, not UTC. The stamp exists only in memory
                // until the Update below writes it inside the transaction, and a later failure
                // rolls it back with everything else.
                objSettings.LastSynchDate = DateTime.Now;
                // Update locates the row by the primary key of the object read above and writes
                // all its mapped columns. Other settings fields are written back with the values
                // just loaded, so only LastSynchDate actually changes.
                connection.Update(objSettings);

                #region FDA DPC
                // Each fda_dpc element is one problem-code record whose child tags map one-to-one
                // onto the FdaDPC fields assigned below. The parentid values link records into a
                // tree by pkid. For example, pkid 15 names parent 14, pkid 14 names parent 13, and
                // pkids 3 to 12 all name parent 2. Every element has is_system 1 except the pkid 0
                // "NONE" entry, which has 0. Several values end in a trailing space, such as pkid
                // 2's fda_code; any trimming is up to ReadXMLTag.
                string DummyXML = "<ROOT xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><fda_dpc><pkid>0</pkid><category xsi:nil=\"true\" /><description>NONE</description><nci_code>NONE</nci_code><fda_code>NONE</fda_code><parentid>1</parentid><issue>NONE</issue><is_system>0</is_system></fda_dpc><fda_dpc><pkid>2</pkid><category xsi:nil=\"true\" /><description>Device Operates Differently than Expected </description><nci_code>C62955</nci_code><fda_code>FDA 2913 </fda_code><parentid>1</parentid><issue>Issue associated with any deviations from expected performance while operating and using the device. </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>3</pkid><category xsi:nil=\"true\" /><description>Device displays error message </description><nci_code>C63205</nci_code><fda_code>FDA 2591</fda_code><parentid>2</parentid><issue>Issue associated with a device prompting user with an error message in order to indicate a device problem </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>4</pkid><category xsi:nil=\"true\" /><description>Device Stops Intermittently</description><nci_code>C62924</nci_code><fda_code>FDA 1599</fda_code><parentid>2</parentid><issue>Issue associated with any deviation from device document specification relating to the irregular rate at which the device stops. </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>5</pkid><category xsi:nil=\"true\" /><description>Failure to adhere or bond</description><nci_code>C63032</nci_code><fda_code>FDA 1031</fda_code><parentid>2</parentid><issue>Issue associated with difficulties in attaching a device to another object including another device or device component or to a patient body part. </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>6</pkid><category xsi:nil=\"true\" /><description>Failure to Fire </description><nci_code>C63177</nci_code><fda_code>FDA 2610 </fda_code><parentid>2</parentid><issue>Issue associated with a therapy or algorithm not being delivered or executed at the expected time.</issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>7</pkid><category xsi:nil=\"true\" /><description>Failure to Obtain Samples</description><nci_code>C63172</nci_code><fda_code>FDA 2533</fda_code><parentid>2</parentid><issue></issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>8</pkid><category xsi:nil=\"true\" /><description>Failure to Prime</description><nci_code>C63167</nci_code><fda_code>FDA 1492</fda_code><parentid>2</parentid><issue></issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>9</pkid><category xsi:nil=\"true\" /><description>Misassembled</description><nci_code>C62958</nci_code><fda_code>FDA 1398 </fda_code><parentid>2</parentid><issue>Issue associated with the use of the device characterized by incorrect assembly of device components, parts or constituents. </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>10</pkid><category xsi:nil=\"true\" /><description>Prompts will not Clear</description><nci_code>C62861</nci_code><fda_code>FDA 2281</fda_code><parentid>2</parentid><issue></issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>11</pkid><category xsi:nil=\"true\" /><description>Therapy delivered to incorrect body area</description><nci_code>C62858</nci_code><fda_code>FDA 1508 </fda_code><parentid>2</parentid><issue>Issue associated with the device causing unintended therapeutic action to an area of the body other than the intended area.</issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>12</pkid><category xsi:nil=\"true\" /><description>Unintended Ejection</description><nci_code>C62817</nci_code><fda_code>FDA 1234</fda_code><parentid>2</parentid><issue>Issue associated with unexpected discharge of device from expected location includes but not limited to devices such as clip appliers, film cartridge, staples </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>13</pkid><category xsi:nil=\"true\" /><description>Calibration Issue</description><nci_code>C63028</nci_code><fda_code>FDA 2890</fda_code><parentid>1</parentid><issue>Issue associated with the operation of the device, related to its accuracy, and associated with the calibration of the device </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>14</pkid><category xsi:nil=\"true\" /><description>Failure to Calibrate </description><nci_code>C62994</nci_code><fda_code>FDA 2440</fda_code><parentid>13</parentid><issue>Issue associated with the failure of the device to perform a self-calibration procedure or process designed to assure the accuracy and proper performance of the device. </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>15</pkid><category xsi:nil=\"true\" /><description>Calibration Error</description><nci_code>C63284</nci_code><fda_code>FDA 1078</fda_code><parentid>14</parentid><issue></issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>16</pkid><category xsi:nil=\"true\" /><description>Failure to Recalibrate</description><nci_code>C63241</nci_code><fda_code>FDA 1517</fda_code><parentid>14</parentid><issue></issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>17</pkid><category xsi:nil=\"true\" /><description>Imprecision</description><nci_code>C63113</nci_code><fda_code>FDA 1307</fda_code><parentid>14</parentid><issue></issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>18</pkid><category xsi:nil=\"true\" /><description>Overcorrection</description><nci_code>C72890</nci_code><fda_code>FDA 3006</fda_code><parentid>13</parentid><issue>Issue associated with an adjustment that surpasses a set of criterion. </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>19</pkid><category xsi:nil=\"true\" /><description>Computer Software Issue</description><nci_code>C63269</nci_code><fda_code>FDA 1112</fda_code><parentid>1</parentid><issue>Issue associated with written programs, codes, and/or software system that affects device performance or communication with another device. </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>20</pkid><category xsi:nil=\"true\" /><description>Application Network Issue</description><nci_code>C64349</nci_code><fda_code>FDA 2879</fda_code><parentid>19</parentid><issue>Issue associated with the deviations from documented system specifications that affects overall system performance and/or the performance of an individual device or collection of devices connected to that system. </issue><is_system>1</is_system></fda_dpc><fda_dpc><pkid>21</pkid><category xsi:nil=\"true\" /><description>Application Program Issue</description><nci_code>C63305</nci_code><fda_code>FDA 2880</fda_code><parentid>19</parentid><issue>Issue associated with the requirement for software to fulfill its function within an intended use or application.</issue><is_system>1</is_system></fda_dpc></ROOT>";
                // The literal is parsed into a DOM only to split it into per-record fragments. The
                // field values themselves are pulled from each fragment's text by ReadXMLTag
                // rather than read from child nodes.
                XmlDocument docFDADPC = new XmlDocument();
                // LoadXml throws an XmlException on malformed input. Any edit to the literal that
                // breaks well-formedness, such as an unescaped ampersand or angle bracket in a
                // description, therefore aborts the whole seed through the catch.
                docFDADPC.LoadXml(DummyXML);
                // GetElementsByTagName matches fda_dpc elements at any depth under ROOT and
                // returns them in document order. The rows are therefore built in the same order
                // they are written in the literal.
                XmlNodeList nodeFDADPC = docFDADPC.DocumentElement.GetElementsByTagName("fda_dpc");
                // Collects every parsed record first so they can be written in one InsertAll call
                // after the loop, rather than as one insert per element.
                List<FdaDPC> jListFDADPC = new List<FdaDPC>();
                // Walks the node list by index. An XML block with no fda_dpc elements would leave
                // the list empty, and InsertAll would then write nothing for this table.
                for (int i = 0; i < nodeFDADPC.Count; i++)
                {
                    // A fresh object is created on each pass. Reusing one instance would leave the
                    // list holding the same reference many times, all carrying the last record's
                    // values.
                    FdaDPC jClass = new FdaDPC();
                    // OuterXml turns the element back into markup text, including its own tags and
                    // children. ReadXMLTag then searches this string once per field.
                    string jSo = nodeFDADPC[i].OuterXml;
                    // Convert.ToInt32 on a string turns null into 0 and throws FormatException on
                    // text that is not an integer. Because every pkid in the literal is numeric, a
                    // non-numeric edit here would abort the seed through the catch.
                    jClass.FdaDPCId = Convert.ToInt32(ReadXMLTag(jSo, "pkid"));
                   
                    // Every category element in the literal is marked xsi:nil and has no text.
                    // What Category ends up holding therefore depends entirely on how ReadXMLTag
                    // treats an empty, nil-marked element.
                    jClass.Category = ReadXMLTag(jSo, "category");
                    // The description is the human-readable problem name. It is taken as
                    // ReadXMLTag returns it, with no conversion here.
                    jClass.Description = ReadXMLTag(jSo, "description");
                    // The nci_code is copied as text, for example "C62955" for pkid 2. No format
                    // is checked, so any string in the literal is stored unchanged.
                    jClass.NciCode = ReadXMLTag(jSo, "nci_code");
                    // The fda_code is kept as text, including the "FDA " prefix and any trailing
                    // space the literal carries, for example "FDA 2913 " for pkid 2.
                    jClass.FdaCode = ReadXMLTag(jSo, "fda_code");
                    // Links the row to its parent record's pkid; for example, pkid 3 gets ParentId
                    // 2. The same Convert.ToInt32 rules as for pkid apply, so a non-numeric
                    // parentid throws and rolls everything back.
                    jClass.ParentId = Convert.ToInt32(ReadXMLTag(jSo, "parentid"));
                    // Some records have an empty issue element, for example pkids 7, 8 and 10.
                    // What Issue holds for those rows depends on ReadXMLTag's result for an empty
                    // tag.
                    jClass.Issue = ReadXMLTag(jSo, "issue");
                    // The flag is stored as an int, not a bool. It is 1 for every record in the
                    // literal except pkid 0, which gets 0.
                    jClass.IsSystem = Convert.ToInt32(ReadXMLTag(jSo, "is_system"));
                    // The list order follows document order, so pkid 0 is added first and pkid 21
                    // last.
                    jListFDADPC.Add(jClass);
                }
                // The true argument asks SQLite-net to run the batch in a transaction of its own.
                // Because the outer transaction is already open, rows written here still depend on
                // the final Commit. An exception from any row propagates to the catch, which
                // discards this batch and everything written before it.
                connection.InsertAll(jListFDADPC, true);
                #endregion

                #region DownWO
                // Down-time code rows. Each id is the matching DownWorkOrder enum value, so
                // renumbering that enum changes the stored keys. Every row is active and belongs
                // to the ElectroMedicalEquipment service area. Except for NONE, the descriptions
                // are literal text in sentence case rather than enum names.
                List<DownWO> jListdown = new List<DownWO>()
                {
                    new DownWO()
                        {
                            // The enum is cast to Int32 to get the stored id. For NONE, the
                            // description is built from the enum name with underscores replaced by
                            // spaces; "NONE" has no underscore, so it is stored as "NONE".
                            DownCodeId=(Int32)DownWorkOrder.NONE,
                            Description=DownWorkOrder.NONE.ToString().Replace("_"," "),
                            ServiceAreaID=(Int32)ServiceAreaKey.ElectroMedicalEquipment,
                            Active =true
                        },
                     new DownWO()
                        {
                            DownCodeId=(Int32)DownWorkOrder.PARTIAL_DOWN_AFTER_REPAIR,
                            Description="Partial Down after repair",
                            ServiceAreaID=(Int32)ServiceAreaKey.ElectroMedicalEquipment,
                            Active =true
                        },
                     new DownWO()
                        {
                            DownCodeId=(Int32)DownWorkOrder.PARTIAL_DOWN_FROM_ISSUE_DATE,
                            Description="Partial Down from Issue Date",
                            ServiceAreaID=(Int32)ServiceAreaKey.ElectroMedicalEquipment,
                            Active =true
                        },
                     new DownWO()
                        {
                            DownCodeId=(Int32)DownWorkOrder.TOTAL_DOWN_FROM_REPAIR_START_TIME,
                            Description="Total Down from repair start time",
                            ServiceAreaID=(Int32)ServiceAreaKey.ElectroMedicalEquipment,
                            Active =true
                        },
                     new DownWO()
                        {
                            DownCodeId=(Int32)DownWorkOrder.TOTAL_DOWN_IN_LABOR_TIME,
                            Description="Total Down during labor time",
                            ServiceAreaID=(Int32)ServiceAreaKey.ElectroMedicalEquipment,
                            Active =true
                        },
                     new DownWO()
                        {
                            DownCodeId=(Int32)DownWorkOrder.TOTAL_DOWN_FROM_ISSUE_DATE,
                            Description="Total Down from Issue Date",
                            ServiceAreaID=(Int32)ServiceAreaKey.ElectroMedicalEquipment,
                            Active =true
                        }
                };
                // Writes the down-time codes in the order listed, inside the outer transaction, so
                // a later failure also removes them.
                connection.InsertAll(jListdown, true);
                #endregion

                #region DeclineReason
                // Decline reason rows keyed by the DeclinedReasons enum values. NONE and OTHER
                // take their enum names, "NONE" and "OTHER", as descriptions, while the other
                // three use fixed readable phrases.
                List<DeclineReason> jReasons = new List<DeclineReason>()
			    {
			     	new DeclineReason()
			        {
						// ReasonId is the integer value of the enum member. Code that later maps a
						// stored ReasonId back to DeclinedReasons depends on these ids matching
						// the enum.
						ReasonId=(Int32)DeclinedReasons.NONE,
				        ReasonDescription=DeclinedReasons.NONE.ToString(),
			        },
			     	new DeclineReason()
			        {
				        ReasonId=(Int32)DeclinedReasons.OTHER,
				        ReasonDescription=DeclinedReasons.OTHER.ToString()
			        },
			     	new DeclineReason()
			        {
				        ReasonId=(Int32)DeclinedReasons.HIGH_PRIORITY_WO,
				        ReasonDescription="Busy on other high priority WO"
			        },
			     	new DeclineReason()
			        {
				        ReasonId=(Int32)DeclinedReasons.WORKING_AT_ANOTHER_LOCATION,
				        ReasonDescription="Currently working at another location"
			        },
			     	new DeclineReason()
			        {
				        ReasonId=(Int32)DeclinedReasons.OUT_OF_OFFICE,
				        ReasonDescription="Out of Office"
			        }
			     };
                // Inserts the decline reasons in one batch under the outer transaction; a failure
                // rolls back this batch and every earlier one.
                connection.InsertAll(jReasons, true);
                #endregion

                #region Mintervals
                // Maintenance interval rows keyed by MaintenanceInterval enum values. Each row
                // also gets a distinct one-letter MIntervalType code: O, D, W, M, Q, S, A and N,
                // in list order. ALWAYS and NEVER use their enum names as descriptions; the others
                // use title-case words such as "Semi-Annual".
                List<MIntervals> jMIntervals = new List<MIntervals>()
                {
			     	new MIntervals()
			        {
						// The id comes from the enum cast, and "O" is the type letter paired with
						// ALWAYS. Changing a letter changes what is stored for that interval in
						// MIntervalType.
						MIntervalId=(Int32)MaintenanceInterval.ALWAYS,
				        MIntervalDescription=MaintenanceInterval.ALWAYS.ToString(),
                        MIntervalType="O"
			        },
                    new MIntervals()
			        {
				        MIntervalId=(Int32)MaintenanceInterval.DAILY,
				        MIntervalDescription="Daily",
                        MIntervalType="D"
			        },
			     	new MIntervals()
			        {
				        MIntervalId=(Int32)MaintenanceInterval.WEEKLY,
				        MIntervalDescription="Weekly",
                        MIntervalType="W"
			        },
			     	new MIntervals()
			        {
				        MIntervalId=(Int32)MaintenanceInterval.MONTHLY,
				        MIntervalDescription="Monthly",
                        MIntervalType="M"
			        },
					new MIntervals()
					{
						MIntervalId=(Int32)MaintenanceInterval.QUARTERLY,
						MIntervalDescription="Quarterly",
                        MIntervalType="Q"
					},
			     	new MIntervals()
			        {
				        MIntervalId=(Int32)MaintenanceInterval.SEMI_ANNUAL,
				        MIntervalDescription="Semi-Annual",
                        MIntervalType="S"
			        },
			     	new MIntervals()
			        {
				        MIntervalId=(Int32)MaintenanceInterval.ANNUAL,
					    MIntervalDescription="Annual",
                        MIntervalType="A"
			        },
                    new MIntervals()
			        {
				        MIntervalId=(Int32)MaintenanceInterval.NEVER,
				        MIntervalDescription=MaintenanceInterval.NEVER.ToString(),
                        MIntervalType="N"
			        }
		        };
                // Writes the interval rows together inside the outer transaction, so they persist
                // only if the final Commit is reached.
                connection.InsertAll(jMIntervals, true);
                #endregion

                #region Outcome
                // Outcome rows keyed by WOOption enum values. PASSED, FAILED and SKIPPED use their
                // enum names. NOT_APPLICABLE becomes "NOT APPLICABLE" after the underscore is
                // replaced. FAILED_PM_PREVENTABLE uses the fixed text "FAILED-PM PREVENTABLE"
                // rather than its enum name.
                List<Outcome> jListOutCome = new List<Outcome>()
                {
					new Outcome()
                    {
                        // NONE is the only outcome whose description is string.Empty rather than
                        // text built from its name.
                        OutcomeId=(Int32)WOOption.NONE,
                        Description =string.Empty
                    },
                    new Outcome()
                    {
                        OutcomeId=(Int32)WOOption.PASSED,
                        Description =WOOption.PASSED.ToString()
                    },
                    new Outcome()
                    {
                        OutcomeId=(Int32)WOOption.FAILED,
                        Description =WOOption.FAILED.ToString()
                    },
                     new Outcome()
                    {
                        OutcomeId=(Int32)WOOption.FAILED_PM_PREVENTABLE,
                        Description ="FAILED-PM PREVENTABLE"
                    },
                    new Outcome()
                    {
                        OutcomeId=(Int32)WOOption.SKIPPED,
                        Description =WOOption.SKIPPED.ToString()
                    },
                    new Outcome()
                    {
                        OutcomeId=(Int32)WOOption.NOT_APPLICABLE,
                        Description =WOOption.NOT_APPLICABLE.ToString().Replace("_"," ")
                    }
                };
                // Inserts the outcomes under the outer transaction; an exception here rolls back
                // everything written since BeginTransaction.
                connection.InsertAll(jListOutCome, true);
                #endregion

                #region EquipmentRequired
                // Field rows that all point at table "eqinv" with FieldUseId 1 and IsOn true. Ids
                // 1 to 8 hold an eqinv_id row and an eqtype_id row for ServiceAreaId 2, 5, 11 and
                // 14, in that order; for example, ids 3 and 4 belong to area 5. Ids 9 to 12 add an
                // eqserial row for the same four areas in the same order.
                List<EquipmentRequired> ltQuipmentRequired = new List<EquipmentRequired>()
                {
                    new EquipmentRequired()
                    {
                        // The ids are fixed literals rather than enum casts, so adding a row means
                        // picking the next unused number by hand; 13 follows the current list.
                        EqRequiredId=1,
                        FieldName="eqinv_id",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=2
                    },
                      new EquipmentRequired()
                    {
                        EqRequiredId=2,
                        FieldName="eqtype_id",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=2
                    },
                    new EquipmentRequired()
                    {
                        EqRequiredId=3,
                        FieldName="eqinv_id",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=5
                    },
                      new EquipmentRequired()
                    {
                        EqRequiredId=4,
                        FieldName="eqtype_id",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=5
                    },
                    new EquipmentRequired()
                    {
                        EqRequiredId=5,
                        FieldName="eqinv_id",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=11
                    },
                      new EquipmentRequired()
                    {
                        EqRequiredId=6,
                        FieldName="eqtype_id",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=11
                    },
                    new EquipmentRequired()
                    {
                        EqRequiredId=7,
                        FieldName="eqinv_id",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=14
                    },
                      new EquipmentRequired()
                    {
                        EqRequiredId=8,
                        FieldName="eqtype_id",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=14
                    },
                      new EquipmentRequired()
                    {
                        EqRequiredId=9,
                        FieldName="eqserial",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=2
                    },
                      new EquipmentRequired()
                    {
                        EqRequiredId=10,
                        FieldName="eqserial",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=5
                    },
                      new EquipmentRequired()
                    {
                        EqRequiredId=11,
                        FieldName="eqserial",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=11
                    },
                      new EquipmentRequired()
                    {
                        EqRequiredId=12,
                        FieldName="eqserial",
                        TableName="eqinv",
                        FieldUseId=1,
                        IsOn=true,
                        ServiceAreaId=14
                    }
                };
                // Stores the equipment field rows in one batch; because it runs inside the outer
                // transaction, a failure in any later section removes them again.
                connection.InsertAll(ltQuipmentRequired, true);
                #endregion

                #region DynamicLabel
                // Each entry's value is identical to its key. Several keys, such as "Control #"
                // and "Priority", also appear in the DynamicLabelTordatix list below.
                List<DynamicLabelTALRIVIA> LTDynamicLabelTALRIVIA = new List<DynamicLabelTALRIVIA>()
                {
                    new DynamicLabelTALRIVIA()
                    {
                        // The key is the text used to look a label up and the value is the text
                        // stored against it. They start equal, so a lookup returns the key's own
                        // wording until the value is changed.
                        DynamicLabelKey="Control #",
                        DynamicLabelValue="Control #"
                    },
                    new DynamicLabelTALRIVIA()
                    {
                        DynamicLabelKey="Work Order Type",
                        DynamicLabelValue="Work Order Type"
                    },
                     new DynamicLabelTALRIVIA()
                    {
                        DynamicLabelKey="Procedure",
                        DynamicLabelValue="Procedure"
                    },
                      new DynamicLabelTALRIVIA()
                    {
                        DynamicLabelKey="Priority",
                        DynamicLabelValue="Priority"
                    },
                    new DynamicLabelTALRIVIA()
                    {
                        DynamicLabelKey="WO Type",
                        DynamicLabelValue="WO Type"
                    },
                     new DynamicLabelTALRIVIA()
                    {
                        DynamicLabelKey="Est. Hours",
                        DynamicLabelValue="Est. Hours"
                    },
                      new DynamicLabelTALRIVIA()
                    {
                        DynamicLabelKey="Issue Date",
                        DynamicLabelValue="Issue Date"
                    },
                      new DynamicLabelTALRIVIA()
                    {
                        DynamicLabelKey="Specialty",
                        DynamicLabelValue="Specialty"
                    },
                      new DynamicLabelTALRIVIA()
                    {
                        DynamicLabelKey="Failure/Subcode",
                        DynamicLabelValue="Failure/Subcode"
                    }
                };
                // This set is separate from the DynamicLabelTordatix set below, and several keys
                // appear in both.
                connection.InsertAll(LTDynamicLabelTALRIVIA, true);
                #endregion

                #region Dynamic Labels Ares
                // Larger label set written to the DynamicLabelTordatix table, again with each
                // value equal to its key. Some keys differ only by letter case, such as "PENDING"
                // and "Pending" or "ACCEPTED" and "Accepted". Others differ only by punctuation,
                // such as "WO" and "WO #", and each stays a separate entry here. Keys are stored
                // exactly as spelled, including "Order Refernce" and "Manufacture's Part #", so a
                // lookup must use that same spelling.
                List<DynamicLabelTordatix> LTDynamicLabelsAres = new List<DynamicLabelTordatix>()
                {
                    new DynamicLabelTordatix()
                    {
                        // Entries in this list are written in the order they appear, and each key
                        // is inserted as its own row whether or not it also appears in the
                        // TALRIVIA set above.
                        DynamicLabelKey="Control #",
                        DynamicLabelValue="Control #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Work Order Type",
                        DynamicLabelValue="Work Order Type"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Procedure",
                        DynamicLabelValue="Procedure"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="WO",
                        DynamicLabelValue="WO"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="EQ Type",
                        DynamicLabelValue="EQ Type"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Requester",
                        DynamicLabelValue="Requester"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Department",
                        DynamicLabelValue="Department"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Location",
                        DynamicLabelValue="Location"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Priority",
                        DynamicLabelValue="Priority"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="WO Type",
                        DynamicLabelValue="WO Type"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Est. Hours",
                        DynamicLabelValue="Est. Hours"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Issue Date",
                        DynamicLabelValue="Issue Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Specialty",
                        DynamicLabelValue="Specialty"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Failure/Subcode",
                        DynamicLabelValue="Failure/Subcode"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Status",
                        DynamicLabelValue="Status"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Status Date",
                        DynamicLabelValue="Status Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Due Date",
                        DynamicLabelValue="Due Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Request",
                        DynamicLabelValue="Request"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Action",
                        DynamicLabelValue="Action"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Initials",
                        DynamicLabelValue="Initials"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Hours",
                        DynamicLabelValue="Hours"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Premium",
                        DynamicLabelValue="Premium"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Start Date/Time",
                        DynamicLabelValue="Start Date/Time"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Labor Lump Sum",
                        DynamicLabelValue="Labor Lump Sum"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="WO Code",
                        DynamicLabelValue="WO Code"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Component",
                        DynamicLabelValue="Component"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="PO #",
                        DynamicLabelValue="PO #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Part #",
                        DynamicLabelValue="Part #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Quantity",
                        DynamicLabelValue="Quantity"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Part Lump Sum",
                        DynamicLabelValue="Part Lump Sum"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Storage Location",
                        DynamicLabelValue="Storage Location"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Tester Control",
                        DynamicLabelValue="Tester Control"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Default",
                        DynamicLabelValue="Default"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Downtime",
                        DynamicLabelValue="Downtime"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Billing Code",
                        DynamicLabelValue="Billing Code"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="DPC Code",
                        DynamicLabelValue="DPC Code"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Billing",
                        DynamicLabelValue="Billing"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Avg",
                        DynamicLabelValue="Avg"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Elapsed Time:",
                        DynamicLabelValue="Elapsed Time:"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Serial #",
                        DynamicLabelValue="Serial #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="GS1/UDI",
                        DynamicLabelValue="GS1/UDI"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Model #",
                        DynamicLabelValue="Model #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Manufacturer",
                        DynamicLabelValue="Manufacturer"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Device Inclusion",
                        DynamicLabelValue="Device Inclusion"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Ownership",
                        DynamicLabelValue="Ownership"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Supplier",
                        DynamicLabelValue="Supplier"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Revision",
                        DynamicLabelValue="Revision"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Model Name",
                        DynamicLabelValue="Model Name"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Warranty Exp Date",
                        DynamicLabelValue="Warranty Exp Date"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Service Exp Date",
                        DynamicLabelValue="Service Exp Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Placed in Service Date",
                        DynamicLabelValue="Placed in Service Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="RD_EQ Type",
                        DynamicLabelValue="RD_EQ Type"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Model",
                        DynamicLabelValue="Model"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Equipment",
                        DynamicLabelValue="Equipment"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="RD_Department",
                        DynamicLabelValue="RD_Department"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="RD_Location",
                        DynamicLabelValue="RD_Location"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Float",
                        DynamicLabelValue="Float"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="None",
                        DynamicLabelValue="None"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Purchase",
                        DynamicLabelValue="Purchase"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Purchase Price",
                        DynamicLabelValue="Purchase Price"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Equipment Text",
                        DynamicLabelValue="Equipment Text"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Work Order Notes",
                        DynamicLabelValue="Work Order Notes"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Schedule By",
                        DynamicLabelValue="Schedule By"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Schedule Date",
                        DynamicLabelValue="Schedule Date"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Assg Eng",
                        DynamicLabelValue="Assg Eng"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Assigned Engineer",
                        DynamicLabelValue="Assigned Engineer"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="First Name",
                        DynamicLabelValue="First Name"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Last Name",
                        DynamicLabelValue="Last Name"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Email",
                        DynamicLabelValue="Email"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="App Data Storage",
                        DynamicLabelValue="App Data Storage"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Web Service URL",
                        DynamicLabelValue="Web Service URL"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Currency",
                        DynamicLabelValue="Currency"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Mark Device as Shared",
                        DynamicLabelValue="Mark Device as Shared"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="WO Listing Timer",
                        DynamicLabelValue="WO Listing Timer"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Control #/Serial #",
                        DynamicLabelValue="Control #/Serial #"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Service Area",
                        DynamicLabelValue="Service Area"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="ASSIGNED (PENDING)",
                        DynamicLabelValue="ASSIGNED (PENDING)"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="ACCEPTED",
                        DynamicLabelValue="ACCEPTED"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="PENDING",
                        DynamicLabelValue="PENDING"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="HOURS DOCUMENTED",
                        DynamicLabelValue="HOURS DOCUMENTED"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="WO Number",
                        DynamicLabelValue="WO Number"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Control Number",
                        DynamicLabelValue="Control Number"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Go",
                        DynamicLabelValue="Go"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Home",
                        DynamicLabelValue="Home"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Work Orders",
                        DynamicLabelValue="Work Orders"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Request Date",
                        DynamicLabelValue="Request Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Request Type",
                        DynamicLabelValue="Request Type"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Phone #",
                        DynamicLabelValue="Phone #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Notes",
                        DynamicLabelValue="Notes"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Select Attachment",
                        DynamicLabelValue="Select Attachment"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Front Panel",
                        DynamicLabelValue="Front Panel"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Back Panel",
                        DynamicLabelValue="Back Panel"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="All",
                        DynamicLabelValue="All"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Accepted",
                        DynamicLabelValue="Accepted"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Assigned",
                        DynamicLabelValue="Assigned"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Pending",
                        DynamicLabelValue="Pending"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Request Text",
                        DynamicLabelValue="Request Text"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Assigned Engg",
                        DynamicLabelValue="Assigned Engg"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Description",
                        DynamicLabelValue="Description"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Manufacture's Part #",
                        DynamicLabelValue="Manufacture's Part #"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Accept",
                        DynamicLabelValue="Accept"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Decline",
                        DynamicLabelValue="Decline"
                    },
                   new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Response Time",
                        DynamicLabelValue="Response Time"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Escalation Time",
                        DynamicLabelValue="Escalation Time"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Responded In",
                        DynamicLabelValue="Responded In"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Completed In",
                        DynamicLabelValue="Completed In"
                    },
                   new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Work Order #",
                        DynamicLabelValue="Work Order #"
                    },
                   new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="WO #",
                        DynamicLabelValue="WO #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Equipment Type",
                        DynamicLabelValue="Equipment Type"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Equipments",
                        DynamicLabelValue="Equipments"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="SA",
                        DynamicLabelValue="SA"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Work Orders #",
                        DynamicLabelValue="Work Orders #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="WOtype #",
                        DynamicLabelValue="WOtype #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Procedure #",
                        DynamicLabelValue="Procedure #"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Interval",
                        DynamicLabelValue="Interval"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Min",
                        DynamicLabelValue="Min"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Mix",
                        DynamicLabelValue="Mix"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Reading",
                        DynamicLabelValue="Reading"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Outcome",
                        DynamicLabelValue="Outcome"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Image Name",
                        DynamicLabelValue="Image Name"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Date",
                        DynamicLabelValue="Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Completed",
                        DynamicLabelValue="Completed"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="PO Required?",
                        DynamicLabelValue="PO Required?"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Ordered?",
                        DynamicLabelValue="Ordered?"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Delivery Due Date",
                        DynamicLabelValue="Delivery Due Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Order Refernce",
                        DynamicLabelValue="Order Refernce"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Invoice Date",
                        DynamicLabelValue="Invoice Date"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Invoice",
                        DynamicLabelValue="Invoice"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Sub Total",
                        DynamicLabelValue="Sub Total"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="S & H",
                        DynamicLabelValue="S & H"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Other Charges",
                        DynamicLabelValue="Other Charges"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Total",
                        DynamicLabelValue="Total"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Order Qty",
                        DynamicLabelValue="Order Qty"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Tax %",
                        DynamicLabelValue="Tax %"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Catalog #",
                        DynamicLabelValue="Catalog #"
                    },
                     new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Unit Price",
                        DynamicLabelValue="Unit Price"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Configurable charts",
                        DynamicLabelValue="Configurable charts"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="HR Hours",
                        DynamicLabelValue="HR Hours"
                    },
                    new DynamicLabelTordatix()
                    {
                        DynamicLabelKey="Escalation",
                        DynamicLabelValue="Escalation"
                    }
                };
                // Inserts the whole label set in one call. A key conflict or any other error on a
                // single row aborts the batch and, through the catch, the entire seed.
                connection.InsertAll(LTDynamicLabelsAres, true);
                #endregion


                #region
                // Each chart name is identical to a DynamicLabelTordatix key seeded above ("ASSIGNED
                // (PENDING)", "ACCEPTED", "PENDING", "HOURS DOCUMENTED"), so keep the two lists in
                // step when renaming.
                List<ConfigurableCharts> LTConfigurableCharts = new List<ConfigurableCharts>()
                {
                     new ConfigurableCharts()
                     {
                        // Every chart starts with IsOn true. The name text must match the
                        // corresponding label key exactly, including case and the parentheses in
                        // "ASSIGNED (PENDING)".
                        ChartName="ASSIGNED (PENDING)",
                        IsOn = true
                     },
                     new ConfigurableCharts()
                     {
                        ChartName="ACCEPTED",
                        IsOn = true
                     },
                     new ConfigurableCharts()
                     {
                        ChartName="PENDING",
                        IsOn = true
                     },
                     new ConfigurableCharts()
                     {
                        ChartName="HOURS DOCUMENTED",
                        IsOn = true
                     }
                 };
                // This is the last batch before Commit. If it fails, the catch discards the chart
                // rows along with all earlier batches and the settings timestamp.
                connection.InsertAll(LTConfigurableCharts, true);

                #endregion


                // Commit makes the settings update and every inserted batch permanent together. It
                // runs only if no earlier statement threw, so a partly seeded state is never
                // committed.
                connection.Commit();
            }
            catch(Exception ex)
            {
                // Rollback discards all work since BeginTransaction, including the LastSynchDate
                // update, so the settings row keeps its previous value when any step fails.
                connection.Rollback();
                // The exception is printed and not rethrown, so the method returns normally after
                // a failed seed. A caller cannot tell from the call alone whether the data was
                // written.
                Constants.PrintErrorMessage(ex);
            }

        }


        #endregion
    }
}
