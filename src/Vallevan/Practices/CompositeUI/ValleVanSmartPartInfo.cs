/*
 * Extends WindowSmartPartInfo with state about background work for a smart part. That state covers
 * the active asynchronous method, per-item errors, processing and cancel-waiting flags, a queue
 * processor, a data source and a minimum processing duration. Every member is a plain stored value
 * with no checks, so any meaning comes from the code that reads and writes them.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI
{
	public class ValleVanSmartPartInfo : WindowSmartPartInfo
	{
		AsynchronousMethodInfo activeWorkMethodInfo;
		ItemErrorInfo[] itemErrors;
		bool isProcessing;
		bool isWaitingForCancel;
		string showWhenOperation;
		int showWhenOperationIndex;
		QueueProcessor queueProcessor;
		bool disableClosing;
		object dataSource;
		/// <summary>
		/// Defaults to 0 seconds, and no range is enforced on it.
		/// </summary>
		int minimumProcessingDurationSeconds;
		/// <summary>
		/// Created together with the instance, so the list starts empty rather than null; the
		/// setter can still replace it with any list, or with null.
		/// </summary>
		List<string> errorsSentToNotificationService = new List<string>();

		public bool DisableClosing
		{
			get { return disableClosing; }
			set { disableClosing = value; }
		}

		public int MinimumProcessingDurationSeconds
		{
			get { return minimumProcessingDurationSeconds; }
			set { minimumProcessingDurationSeconds = value; }
		}

		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; }
		}

		public string ShowWhenOperation
		{
			get { return showWhenOperation; }
			set { showWhenOperation = value; }
		}

		public int ShowWhenOperationIndex
		{
			get { return showWhenOperationIndex; }
			set { showWhenOperationIndex = value; }
		}

		public bool IsWaitingForCancel
		{
			get { return isWaitingForCancel; }
			set { isWaitingForCancel = value; }
		}

		public bool IsProcessing
		{
			get { return isProcessing; }
			set { isProcessing = value; }
		}

		public AsynchronousMethodInfo ActiveWorkMethodInfo
		{
			get { return activeWorkMethodInfo; }
			set { activeWorkMethodInfo = value; }
		}

		public ItemErrorInfo[] ItemErrors
		{
			get { return itemErrors; }
			set { itemErrors = value; }
		}

		public QueueProcessor QueueProcessor
		{
			get { return queueProcessor; }
			set { queueProcessor = value; }
		}

		public List<string> ErrorsSentToNotificationService
		{
			get { return errorsSentToNotificationService; }
			set { errorsSentToNotificationService = value; }
		}
	}
}
