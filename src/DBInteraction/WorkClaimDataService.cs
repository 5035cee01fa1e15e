/*
 * Manages work claims raised on repairs, together with their comment thread and attached images,
 * across the WorkClaim, WorkClaimComments and WorkClaimImages tables. The create and add methods
 * strip single quotes from every value before passing columns and values to DBManager. Claim reads
 * replace DBNull with 0, an empty string, DateTime.MinValue or false. Images are stored as base64
 * text and can be read back as strings or decoded into Image objects. The list readers differ on
 * empty results: claims and comments come back as null, while images come back as an empty list.
 */
using EigenbelegToolAlpha.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WorkClaim = EigenbelegToolAlpha.Models.Work.WorkClaim;

namespace EigenbelegToolAlpha.DBInteraction
{

    public class WorkClaimDataService
    {
        private readonly DBManager dbManager;

        public WorkClaimDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateWorkClaim(WorkClaim wc)
        {
            // Column order for the insert. The values list below must match it position by
            // position.
            var attributes = new List<string>()
            {
                "RepairId",
                "Task",
                "Reason",
                "Comment",
                "EmployeeId",
                "Date",
                "IsRead"
            };

            // Every value loses its apostrophes, so "don't" is stored as "dont", and a null Task,
            // Reason or Comment stays null because of the ?. operator. IsRead becomes 1 for true
            // and 0 for false, and Date uses the fixed 24-hour text form.
            var values = new List<string>()
            {
                wc.RepairId.ToString(),
                wc.Task,
                wc.Reason,
                wc.Comment,
                wc.EmployeeId.ToString(),
                wc.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                Convert.ToInt32(wc.IsRead).ToString()
            }.Select(value => value?.Replace("'", "")).ToArray();

            dbManager.CreateEntry("WorkClaim", attributes.ToArray(), values);
        }

        public void UpdateWorkClaim(WorkClaim wc)
        {
            var attributes = new List<string>()
            {
                "RepairId",
                "Task",
                "Reason",
                "Comment",
                "EmployeeId",
                "Date",
                "IsRead"
            };

            // Unlike CreateWorkClaim, these values are passed on without removing apostrophes, so
            // text reaches DBManager exactly as typed.
            var values = new List<string>()
            {
                wc.RepairId.ToString(),
                wc.Task,
                wc.Reason,
                wc.Comment,
                wc.EmployeeId.ToString(),
                wc.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                Convert.ToInt32(wc.IsRead).ToString()
            };

            // wc.Id picks the row, and all seven columns are rewritten, including IsRead. Marking
            // a claim as read therefore means sending the whole claim.
            dbManager.UpdateSpecificEntry("WorkClaim", attributes.ToArray(), values.ToArray(), wc.Id);
        }

        public void DeleteWorkClaim(int workclaimId)
        {
            dbManager.deleteEntry(workclaimId, "WorkClaim");
        }

        public WorkClaim GetWorkClaimById(int wcId)
        {
            DataTable dt = dbManager.GetDataTableOneFilter("WorkClaim", "Id", wcId.ToString());

            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];

                // Only Id is read without a DBNull check. Every other column falls back to a
                // default, so a missing Date shows as DateTime.MinValue and a missing IsRead as
                // false.
                WorkClaim wc = new WorkClaim
                {
                    Id = Convert.ToInt32(row["Id"]),
                    RepairId = row["RepairId"] != DBNull.Value ? Convert.ToInt32(row["RepairId"]) : 0,
                    EmployeeId = row["EmployeeId"] != DBNull.Value ? Convert.ToInt32(row["EmployeeId"]) : 0,
                    Comment = row["Comment"] != DBNull.Value ? row["Comment"].ToString() : string.Empty,
                    Reason = row["Reason"] != DBNull.Value ? row["Reason"].ToString() : string.Empty,
                    Task = row["Task"] != DBNull.Value ? row["Task"].ToString() : string.Empty,
                    Date = row["Date"] != DBNull.Value ? Convert.ToDateTime(row["Date"]) : DateTime.MinValue,
                    IsRead = row["IsRead"] != DBNull.Value ? Convert.ToBoolean(row["IsRead"]) : false
                };

                return wc;
            }
            return null;
        }

        public WorkClaim GetWorkClaimByRepairIdEmployee(int repairId, int employeeId)
        {
            // If several claims share this repair and employee, the first returned row is used,
            // since no ORDER BY fixes which one that is.
            string query = $"SELECT * FROM `WorkClaim` WHERE `EmployeeId` = {employeeId} AND `RepairId` = {repairId}";

            DataTable dt = dbManager.GetDataTable(query);

            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];

                WorkClaim wc = new WorkClaim
                {
                    Id = Convert.ToInt32(row["Id"]),
                    RepairId = row["RepairId"] != DBNull.Value ? Convert.ToInt32(row["RepairId"]) : 0,
                    EmployeeId = row["EmployeeId"] != DBNull.Value ? Convert.ToInt32(row["EmployeeId"]) : 0,
                    Comment = row["Comment"] != DBNull.Value ? row["Comment"].ToString() : string.Empty,
                    Reason = row["Reason"] != DBNull.Value ? row["Reason"].ToString() : string.Empty,
                    Task = row["Task"] != DBNull.Value ? row["Task"].ToString() : string.Empty,
                    Date = row["Date"] != DBNull.Value ? Convert.ToDateTime(row["Date"]) : DateTime.MinValue,
                    IsRead = row["IsRead"] != DBNull.Value ? Convert.ToBoolean(row["IsRead"]) : false
                };

                return wc;
            }
            return null;
        }

        
        public List<WorkClaim> GetWorkClaimsByEmployee(int employeeId)
        {
            var workClaims = new List<WorkClaim>();

            // When the employee has no claims, the method returns null instead of an empty list,
            // so callers must check before iterating.
            DataTable dt = dbManager.GetDataTableOneFilter("WorkClaim", "EmployeeId", employeeId.ToString());

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    WorkClaim wc = new WorkClaim
                    {
                        Id = Convert.ToInt32(row["Id"]),
                        RepairId = row["RepairId"] != DBNull.Value ? Convert.ToInt32(row["RepairId"]) : 0,
                        EmployeeId = row["EmployeeId"] != DBNull.Value ? Convert.ToInt32(row["EmployeeId"]) : 0,
                        Comment = row["Comment"] != DBNull.Value ? row["Comment"].ToString() : string.Empty,
                        Reason = row["Reason"] != DBNull.Value ? row["Reason"].ToString() : string.Empty,
                        Task = row["Task"] != DBNull.Value ? row["Task"].ToString() : string.Empty,
                        Date = row["Date"] != DBNull.Value ? Convert.ToDateTime(row["Date"]) : DateTime.MinValue,
                        IsRead = row["IsRead"] != DBNull.Value ? Convert.ToBoolean(row["IsRead"]) : false
                    };

                    workClaims.Add(wc);
                }

                return workClaims;
            }
            return null;
        }

        
        public DataTable GetAllWorkClaims()
        {
            // Unfiltered and unsorted: every claim comes back in the order the database returns.
            string query = "SELECT * FROM `WorkClaim`";

            DataTable dt = dbManager.GetDataTable(query);

            return dt;
        }

        public List<WorkClaim> GetAllWorkClaimsAsList()
        {
            var workClaims = new List<WorkClaim>();

            DataTable dt = GetAllWorkClaims();

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    WorkClaim wc = new WorkClaim
                    {
                        Id = Convert.ToInt32(row["Id"]),
                        RepairId = row["RepairId"] != DBNull.Value ? Convert.ToInt32(row["RepairId"]) : 0,
                        EmployeeId = row["EmployeeId"] != DBNull.Value ? Convert.ToInt32(row["EmployeeId"]) : 0,
                        Comment = row["Comment"] != DBNull.Value ? row["Comment"].ToString() : string.Empty,
                        Reason = row["Reason"] != DBNull.Value ? row["Reason"].ToString() : string.Empty,
                        Task = row["Task"] != DBNull.Value ? row["Task"].ToString() : string.Empty,
                        Date = row["Date"] != DBNull.Value ? Convert.ToDateTime(row["Date"]) : DateTime.MinValue,
                        IsRead = row["IsRead"] != DBNull.Value ? Convert.ToBoolean(row["IsRead"]) : false
                    };

                    workClaims.Add(wc);
                }
                return workClaims;
            }
            // The method returns null on an empty table, just as GetWorkClaimsByEmployee does.
            return null;
        }

        public int GetLastWorkClaimId()
        {
            return dbManager.GetLastInsertedId("WorkClaim");
        }

        public void AddCommentToWorkClaim(int workClaimId, string comment, int userId)
        {
            var attributes = new List<string>()
            {
                "PostedBy",
                "Date",
                "Comment",
                "WorkClaimId"
            };

            // Date is the local clock at the moment of the call, not a value from the caller.
            // Apostrophes are removed from the comment text as well.
            var values = new List<string>()
            {
                userId.ToString(),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                comment,
                workClaimId.ToString()
            }.Select(value => value?.Replace("'", "")).ToArray();

            dbManager.CreateEntry("WorkClaimComments", attributes.ToArray(), values);
        }

        public List<WorkClaimComment> GetCommentsForWorkClaim(int workClaimId)
        {
            var comments = new List<WorkClaimComment>();

            DataTable dt = dbManager.GetDataTableOneFilter("WorkClaimComments", "WorkClaimId", workClaimId.ToString());

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // The PostedBy column fills EmployeeId. There are no DBNull guards here, so a
                    // null in Id, WorkClaimId, PostedBy or Date makes Convert throw, while a null
                    // Comment becomes an empty string.
                    WorkClaimComment wcc = new WorkClaimComment
                    {
                        Id = Convert.ToInt32(row["Id"]),
                        WorkClaimId = Convert.ToInt32(row["WorkClaimId"]),
                        EmployeeId = Convert.ToInt32(row["PostedBy"]),
                        Comment = row["Comment"].ToString(),
                        Date = Convert.ToDateTime(row["Date"])
                    };
                    comments.Add(wcc);
                }
                return comments;
            }
            return null;
        }

        public void AddImageToWorkClaim(int workClaimId, string image)
        {
            var attributes = new List<string>()
            {
                "Image",
                "WorkClaimId"
            };

            // image is expected to be base64 text, because GetImagesForWorkClaimAsImage decodes
            // it. The base64 alphabet contains no apostrophe, so stripping quotes leaves valid
            // data unchanged.
            var values = new List<string>()
            {
                image,
                workClaimId.ToString()
            }.Select(value => value?.Replace("'", "")).ToArray();

            dbManager.CreateEntry("WorkClaimImages", attributes.ToArray(), values);
        }

        public List<string> GetImagesForWorkClaim(int workClaimId)
        {
            var images = new List<string>();

            DataTable dt = dbManager.GetDataTableOneFilter("WorkClaimImages", "WorkClaimId", workClaimId.ToString());

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    string image = row["Image"].ToString();
                    images.Add(image);
                }
            }
            // The method returns an empty list, never null, when the claim has no images.
            return images;
        }

        public List<Image> GetImagesForWorkClaimAsImage(int workClaimId)
        {
            var images = new List<Image>();

            DataTable dt = dbManager.GetDataTableOneFilter("WorkClaimImages", "WorkClaimId", workClaimId.ToString());

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    string base64 = row["Image"].ToString();

                    // A single row that cannot be decoded makes the whole call throw, and no
                    // partial list is returned.
                    Image image = Base64ToImage(base64);
                    images.Add(image);
                }
            }
            return images;
        }

        private Image Base64ToImage(string base64String)
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(base64String);

                // The MemoryStream is not disposed, because Image.FromStream needs the stream to
                // stay open for as long as the image is used.
                var ms = new MemoryStream(bytes);
                return Image.FromStream(ms);
            }
            catch (Exception ex)
            {
                // Invalid base64 or image data ends up here. The original exception is replaced by
                // a general Exception that carries its message behind a German prefix, and its
                // type and stack trace are not kept.
                throw new Exception("Fehler beim Konvertieren des Bildes: " + ex.Message);
            }
        }

        public int CountImagesForWorkClaim(int workClaimId)
        {
            DataTable dt = dbManager.GetDataTableOneFilter("WorkClaimImages", "WorkClaimId", workClaimId.ToString());

            // The count comes from fetching every matching row, including its full base64 image
            // text.
            return dt.Rows.Count;
        }
    }
}
