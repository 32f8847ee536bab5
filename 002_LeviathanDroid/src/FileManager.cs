/*
 * Stores app data as JSON files in the user's documents folder. It offers generic save, load,
 * exists and delete by file name. On top of these it manages a per-user list of created audit
 * jobs, its ids and lookups, and the files that belong to each job. Job operations either take the
 * list from the caller or load it from disk, and they write the changed list back before returning
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Leviathan.Droid
{
	public static class FileManager
	{
		private const int ERROR_SHARING_VIOLATION = 32;
		private const int ERROR_LOCK_VIOLATION = 33;

		/// <summary>
		/// Every file name passed to this class is combined with this folder.
		/// </summary>
		public static string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

		public static async Task SaveItem<T>(string filename, T item)
		{
			// Serialisation runs on a task-pool thread, and the write is then awaited;
			// StreamWriter replaces any existing file.
			string json = await Task.Factory.StartNew(() => {
				return JsonConvert.SerializeObject(item);
			});

			var filePath = Path.Combine(path, filename);
			using (var writer = new StreamWriter(filePath))
			{
				await writer.WriteAsync(json);
			}
		}

		public static bool CheckItemExists(string filename)
		{
			var filePath = Path.Combine(path, filename);
			return File.Exists(filePath);
		}

		public static bool DeleteItem(string filename)
		{
			// File.Delete does nothing for a missing file, so this returns true in that case. Only
			// IOException is turned into false.
			var filePath = Path.Combine(path, filename);
			try
			{
				File.Delete(filePath);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}

		// T item - returns a default value if file with filename doesn't exist
		public static async Task<T> GetItem<T>(string filename)
		{
			// A missing file gives default(T): null for lists and other reference types.
			if (!CheckItemExists(filename))
			{
				return default(T);
			}

			var filePath = Path.Combine(path, filename);
			string json = "";

			// Read access with FileShare.ReadWrite lets the file be opened even while another
			// handle has it open for writing.
			using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (BufferedStream bs = new BufferedStream(fs))
			using (StreamReader sr = new StreamReader(bs))
			{
				json = await sr.ReadToEndAsync();
			}

			return await Task.Factory.StartNew(() => {
				try
				{
					return JsonConvert.DeserializeObject<T>(json);
				}
				catch (JsonReaderException e)
				{
					// Unparseable JSON deletes the file before rethrowing, so the next read of the
					// same name returns default(T) instead of failing again.
					DeleteItem(filename);
					throw e;
				}
			});
		}

		private static bool IsFileLocked(Exception exception)
		{
			// Keeps the low 16 bits of the HRESULT. For example, 0x80070020 gives 0x20, which is
			// 32 and matches the sharing-violation code.
			int errorCode = Marshal.GetHRForException(exception) & ((1 << 16) - 1);
			return errorCode == ERROR_SHARING_VIOLATION || errorCode == ERROR_LOCK_VIOLATION;
		}

		/// <summary>
		/// Returns one more than the highest existing ID, or 1 for an empty list; IDs 3, 7 and 5
		/// give 8, and gaps are not reused.
		/// </summary>
		public static int GetNextID(List<CreatedAuditJob> currentJobs)
		{
			int nextId = 1;
			for (int i = 0; i < currentJobs.Count; i++)
			{
				var job = currentJobs[i];
				if (job.ID >= nextId)
				{
					nextId = job.ID + 1;
				}
			}
			return nextId;
		}

		public static async Task<List<CreatedAuditJob>> GetAllCreatedJobs(string userID)
		{
			List<CreatedAuditJob> currentJobs = await GetItem<List<CreatedAuditJob>>(LeviathanManager.GetAuditJobsFileName(userID));
			return currentJobs;
		}

		public static async Task SaveAllCreatedJobs(string userID, List<CreatedAuditJob> allJobs)
		{
			await SaveItem(LeviathanManager.GetAuditJobsFileName(userID), allJobs);
		}

		public static CreatedAuditJob GetJobWithID(int jobID, List<CreatedAuditJob> allJobs)
		{
			return allJobs.Find(x => x.ID == jobID);
		}

		public static CreatedAuditJob GetJobWithID(string jobID, List<CreatedAuditJob> allJobs)
		{
			// A non-numeric id such as "12a" returns null without searching.
			int id;
			if (int.TryParse(jobID, out id))
			{
				return GetJobWithID(id, allJobs);
			}
			return null;
		}

		public static async Task<List<CreatedAuditJob>> SaveImageToLocal(string jobID, string userID, ImageUploadRequest imageData, bool isReportImage, List<CreatedAuditJob> allJobs = null)
		{
			string filename;
			if (isReportImage)
			{
				filename = LeviathanManager.GetSaveImageFileNameForReport(userID, jobID, imageData.ImageId);
			}
			else
			{
				filename = LeviathanManager.GetSaveImageFileName(userID, jobID, imageData.ImageId);
			}
			// The image is written before the job list is read, so its file stays on disk even
			// when this method returns null for a missing list or job.
			await SaveItem(filename, imageData);

			string allJobsFileName = LeviathanManager.GetAuditJobsFileName(userID);
			if (allJobs == null)
			{
				allJobs = await GetAllCreatedJobs(userID);
			}

			var job = allJobs != null ? GetJobWithID(jobID, allJobs) : null;
			if (allJobs == null || job == null)
			{
				return null;
			}

			// The Contains check keeps a re-saved image with the same file name from being listed
			// twice.
			if (!job.imageFileNames.Contains(filename))
			{
				job.imageFileNames.Add(filename);
			}
			await SaveItem(allJobsFileName, allJobs);
			return allJobs;
		}

		public static async Task<List<CreatedAuditJob>> DeleteJob(string jobID, string userID, List<CreatedAuditJob> allJobs = null)
		{
			string reportAnswersFileName = LeviathanManager.GetSavedReportAnswersFileName(userID, jobID);
			string expenseAnswersFileName = LeviathanManager.GetFileExpenseAnswersFileName(userID, jobID);
			// The answer files are removed before the job is looked up, so they are deleted even
			// if the job is not found.
			DeleteItem(reportAnswersFileName);
			DeleteItem(expenseAnswersFileName);

			if (allJobs == null)
			{
				try
				{
					allJobs = await GetAllCreatedJobs(userID);
				}
				catch (JsonReaderException)
				{
					return null;
				}
			}

			var job = allJobs != null ? GetJobWithID(jobID, allJobs) : null;
			if (allJobs == null || job == null)
			{
				return null;
			}
			// Each image file recorded for the job is deleted before the job leaves the list,
			// while its file names are still known.
			foreach (var item in job.imageFileNames)
			{
				DeleteItem(item);
			}

			allJobs.Remove(job);
			await SaveAllCreatedJobs(userID, allJobs);
			return allJobs;
		}

		public static async Task<List<CreatedAuditJob>> DeleteJobs(string userID, List<CreatedAuditJob> jobsToDelete)
		{
			List<CreatedAuditJob> remainingJobsToDelete = null;
			foreach (var item in jobsToDelete)
			{
				// No list is passed, so each call reloads the jobs file that the previous call
				// saved. The result is the list after the last deletion, or null for an empty
				// input or a failed last lookup.
				remainingJobsToDelete = await DeleteJob(item.ID.ToString(), userID);
			}

			return remainingJobsToDelete;
		}

		public static async Task SaveAuditSettings(string userId, AuditSettings auditSettings)
		{
			await SaveItem(LeviathanManager.GetAuditSettingsFileName(userId), auditSettings);
		}

		public static async Task<AuditSettings> GetAuditSettings(string userId)
		{
			return await GetItem<AuditSettings>(LeviathanManager.GetAuditSettingsFileName(userId));
		}
	}
}
