namespace ZENMEREX.NVivo.Services
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Xml.Serialization;
	using System.Runtime.InteropServices;

	/// <summary>
	/// This class contains all of the project wide services such as closing a project, saving a project, starting an upgrade, undoing/redoing etc..
	/// </summary>
	/// <remarks>
	/// This class implements the IDisposable interface. After you are done using this class, you are encouraged to call the <see cref="Dispose()"/> method of this class.
	/// </remarks>
	public partial class Slayer : ISlayerProject, IClassificationService, IContainerService, IFolderService, IFrameworkMatrixService, ILoggingService, INodeService, IPermissionsService, IPretzelService, IProjectService, IQueryService, IShortcutService, ISourceService, ISubscriptionService, ITestService, ITransactionService, IUndoService, IServiceEvents, IDisposable
	{
	#region Implementation of methods

		/// <summary>
		/// Links the specified memo to the specified business object
		/// </summary>
		/// <param name="businessObjectId">ID for the business object to create a link to the memo from</param>
		/// <param name="memoId">ID for the memo to use when linking from the business object</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for performing this request</returns>
		/// <exception cref="Services.AccessRefusedException">When the user does not have access to perform this operation.</exception>
		public Task<LinkMemoResult> LinkMemoAsync(BusinessObjectIdDto businessObjectId, BusinessObjectIdDto memoId, CancellationToken cancellationToken, IProgress<int> progress)
		{
            // ThrowIfDisposed runs before any native handle is built. A disposed instance
            // therefore throws without leaving a struct that nothing would release.
            ThrowIfDisposed();
            // AsStruct returns a native handle that this method owns until the matching
            // ReleaseStruct call below.
            nint tempbusinessObjectId = businessObjectId.AsStruct();
            nint tempmemoId = memoId.AsStruct();

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			// startCallback is reachable only through the lambda's closure, because
			// ScheduleRequest is not given it. The completion and update delegates are passed both
			// to ScheduleRequest and to the native call, so both sides hold the same instances.
			InternalCompletionCallback completionCallback = ExecuteCompletion<LinkMemoResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<LinkMemoResult>;

			// The lambda receives userData from ScheduleRequest and must forward it unchanged as
			// the last native argument. Only the Task of the scheduled request is kept and
			// returned.
			var task = ScheduleRequest<LinkMemoResult>(
				userData =>
				{
					// The argument order must match the native entry point: project ID, call
					// arguments, the start, update and completion callbacks, then userData.
					nvLinkMemo_Async(_projectId, tempbusinessObjectId, tempmemoId, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;

            // Each handle built by AsStruct is released here, after ScheduleRequest has returned.
            // Moving this above the ScheduleRequest call would free the struct before the lambda
            // hands it to nvLinkMemo_Async.
            BusinessObjectIdDto.ReleaseStruct(tempbusinessObjectId);
            // There is one release per AsStruct call. Both IDs were converted, so both handles are
            // released, and each is released exactly once.
            BusinessObjectIdDto.ReleaseStruct(tempmemoId);

			// By the time the caller gets this task, both struct handles built above have already
			// been released, although the task itself may still be pending.
			return task;
		}

		/// <summary>
		/// Unlinks a memo from a business object
		/// </summary>
		/// <param name="businessObjectId">ID for the business object to unlink the memo from</param>
		/// <returns>A task for performing this request</returns>
		/// <exception cref="Services.AccessRefusedException">When the user does not have access to perform this operation.</exception>
		public Task<UnlinkMemoResult> UnlinkMemoAsync(BusinessObjectIdDto businessObjectId)
		{
		    // This short overload cannot be cancelled and reports no progress, since it passes
		    // CancellationToken.None and a null progress.
		    return UnlinkMemoAsync(businessObjectId, CancellationToken.None, null);
		}

		/// <summary>
		/// Unlinks a memo from a business object
		/// </summary>
		/// <param name="businessObjectId">ID for the business object to unlink the memo from</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for performing this request</returns>
		/// <exception cref="Services.AccessRefusedException">When the user does not have access to perform this operation.</exception>
		public Task<UnlinkMemoResult> UnlinkMemoAsync(BusinessObjectIdDto businessObjectId, CancellationToken cancellationToken, IProgress<int> progress)
		{
            // Disposal is checked before AsStruct, so a throw here allocates nothing.
            ThrowIfDisposed();
            // This handle is owned by this method and is released after scheduling further down.
            nint tempbusinessObjectId = businessObjectId.AsStruct();

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			// The same completion and update instances go to ScheduleRequest and to
			// nvUnlinkMemo_Async. A fresh delegate made inside the lambda would not be the one
			// ScheduleRequest was given.
			InternalCompletionCallback completionCallback = ExecuteCompletion<UnlinkMemoResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<UnlinkMemoResult>;

			var task = ScheduleRequest<UnlinkMemoResult>(
				userData =>
				{
					// The memo is not named here. Only the business object ID reaches the native
					// call.
					nvUnlinkMemo_Async(_projectId, tempbusinessObjectId, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;

            // The business object handle is released only after ScheduleRequest returns. Releasing
            // it earlier would free it before the lambda passes it to nvUnlinkMemo_Async.
            BusinessObjectIdDto.ReleaseStruct(tempbusinessObjectId);

			return task;
		}

		/// <summary>
		/// Find the ID of the memo linked to the specified business object.
		/// </summary>
		/// <param name="businessObjectId">Path of the business object with the linked memo.</param>
		/// <returns>A task returning the ID of the linked memo or an error</returns>
		/// <exception cref="Services.AccessRefusedException">When the user does not have access to perform this operation.</exception>
		[Obsolete("Please use a Pretzel query instead of this call.")]
		public Task<FindLinkedMemoResult> FindLinkedMemoAsync(string businessObjectId)
		{
		    // Both overloads carry Obsolete. C# gives no warning when an obsolete member calls
		    // another obsolete member, so this forwarding call compiles cleanly.
		    return FindLinkedMemoAsync(businessObjectId, CancellationToken.None, null);
		}

		/// <summary>
		/// Find the ID of the memo linked to the specified business object.
		/// </summary>
		/// <param name="businessObjectId">Path of the business object with the linked memo.</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task returning the ID of the linked memo or an error</returns>
		/// <exception cref="Services.AccessRefusedException">When the user does not have access to perform this operation.</exception>
		[Obsolete("Please use a Pretzel query instead of this call.")]
		public Task<FindLinkedMemoResult> FindLinkedMemoAsync(string businessObjectId, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // A string gets no native buffer here, so unlike the struct-based calls there is
            // nothing to release after scheduling.
            string tempbusinessObjectId = businessObjectId;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<FindLinkedMemoResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<FindLinkedMemoResult>;

			var task = ScheduleRequest<FindLinkedMemoResult>(
				userData =>
				{
					// The lambda captures tempbusinessObjectId, not the parameter itself, and
					// passes it to the native call as it stands.
					nvFindLinkedMemo_Async(_projectId, tempbusinessObjectId, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			// No release step comes before this return, because no native handle was created.
			return task;
		}

		/// <summary>
		/// Find the ID of the business object linked to the specified memo.
		/// </summary>
		/// <param name="memoId">ID of the memo with the linked business object.</param>
		/// <returns>A task returning the ID of the business object that is linked to the memo or an error</returns>
		/// <exception cref="Services.AccessRefusedException">When the user does not have access to perform this operation.</exception>
		[Obsolete("Please use a Pretzel query instead of this call.")]
		public Task<FindLinkedBusinessObjectResult> FindLinkedBusinessObjectAsync(string memoId)
		{
		    // Both overloads are marked Obsolete, so this call raises no obsolete warning of its
		    // own. Removing the attribute from only one overload would bring that warning back.
		    return FindLinkedBusinessObjectAsync(memoId, CancellationToken.None, null);
		}

		/// <summary>
		/// Find the ID of the business object linked to the specified memo.
		/// </summary>
		/// <param name="memoId">ID of the memo with the linked business object.</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task returning the ID of the business object that is linked to the memo or an error</returns>
		/// <exception cref="Services.AccessRefusedException">When the user does not have access to perform this operation.</exception>
		[Obsolete("Please use a Pretzel query instead of this call.")]
		public Task<FindLinkedBusinessObjectResult> FindLinkedBusinessObjectAsync(string memoId, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // memoId is a plain string and is passed to the native call as it is, with no
            // conversion and no release.
            string tempmemoId = memoId;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<FindLinkedBusinessObjectResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<FindLinkedBusinessObjectResult>;

			var task = ScheduleRequest<FindLinkedBusinessObjectResult>(
				userData =>
				{
					// As in the other lookups, userData is the last argument and goes through
					// untouched.
					nvFindLinkedBusinessObject_Async(_projectId, tempmemoId, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Will start document conversions.
		/// </summary>
		/// <remarks>
		/// This method is obsolete.
		/// 
		/// This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.
		/// </remarks>
		[Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
		public Task<StartDocumentConversionResult> StartDocumentConversionAsync()
		{
		    // This forwards to the full overload with no cancellation and no progress reporting.
		    // Both overloads share the same Obsolete message.
		    return StartDocumentConversionAsync(CancellationToken.None, null);
		}

		/// <summary>
		/// Will start document conversions.
		/// </summary>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <remarks>
		/// This method is obsolete.
		/// 
		/// This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.
		/// </remarks>
		[Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
		public Task<StartDocumentConversionResult> StartDocumentConversionAsync(CancellationToken cancellationToken, IProgress<int> progress)
		{
            // This call takes no input arguments, so the disposal check is the only step before
            // the delegates are set up.
            ThrowIfDisposed();

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<StartDocumentConversionResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<StartDocumentConversionResult>;

			var task = ScheduleRequest<StartDocumentConversionResult>(
				userData =>
				{
					// Only the project ID and the callbacks cross to native code.
					nvStartDocumentConversion_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Will convert a document at a URL in the app data area to be a converted JSON document.
		/// </summary>
		/// <param name="sourceURL">The location of the source file</param>
		/// <param name="mimeType">The mimetype of the source file</param>
		/// <param name="optionalArguments">This is a dictionary argument containing optional arguments and is a serialized form of the DocumentConversionArguments structure.  It is intended to be  that vary per mime type</param>
		/// <returns>A task for this method that will always return success and information upon completing</returns>
		/// <remarks>
		/// This method is obsolete.
		/// 
		/// This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.
		/// </remarks>
		[Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
		public Task<PerformDocumentConversionResult> PerformDocumentConversionAsync(string sourceURL, string mimeType, Dictionary<string, object> optionalArguments)
		{
		    // The optional arguments dictionary is forwarded as given, together with
		    // CancellationToken.None and a null progress.
		    return PerformDocumentConversionAsync(sourceURL, mimeType, optionalArguments, CancellationToken.None, null);
		}

		/// <summary>
		/// Will convert a document at a URL in the app data area to be a converted JSON document.
		/// </summary>
		/// <param name="sourceURL">The location of the source file</param>
		/// <param name="mimeType">The mimetype of the source file</param>
		/// <param name="optionalArguments">This is a dictionary argument containing optional arguments and is a serialized form of the DocumentConversionArguments structure.  It is intended to be  that vary per mime type</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will always return success and information upon completing</returns>
		/// <remarks>
		/// This method is obsolete.
		/// 
		/// This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.
		/// </remarks>
		[Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
		public Task<PerformDocumentConversionResult> PerformDocumentConversionAsync(string sourceURL, string mimeType, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress)
		{
            // Disposal is checked before DictionaryToCStruct, so a disposed instance never builds
            // the native dictionary.
            ThrowIfDisposed();
            string tempsourceURL = sourceURL;
            string tempmimeType = mimeType;
            // The dictionary is converted to a native struct before scheduling, because the lambda
            // captures the resulting pointer and not the dictionary.
            nint temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<PerformDocumentConversionResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<PerformDocumentConversionResult>;

			var task = ScheduleRequest<PerformDocumentConversionResult>(
				userData =>
				{
					// sourceURL and mimeType are passed as strings, while the optional arguments
					// go as the converted native pointer.
					nvPerformDocumentConversion_Async(_projectId, tempsourceURL, tempmimeType, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Ends document conversions.
		/// </summary>
		/// <param name="source_url">The location of the source file</param>
		/// <param name="document_url">The location of the converted file</param>
		/// <param name="plaintext_url">Location of the converted file to be used for full text queries </param>
		/// <returns>A task for this method that will return success on completion if the items being converted are in the resource manifest and have been update succesfully, they will now be in the State_Ready state.</returns>
		/// <remarks>
		/// This method is obsolete.
		/// 
		/// This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.
		/// </remarks>
		[Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
		public Task<EndDocumentConversionResult> EndDocumentConversionAsync(string source_url, string document_url, string plaintext_url)
		{
		    // All three URLs are forwarded unchanged, with no cancellation and a null progress.
		    return EndDocumentConversionAsync(source_url, document_url, plaintext_url, CancellationToken.None, null);
		}

		/// <summary>
		/// Ends document conversions.
		/// </summary>
		/// <param name="source_url">The location of the source file</param>
		/// <param name="document_url">The location of the converted file</param>
		/// <param name="plaintext_url">Location of the converted file to be used for full text queries </param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will return success on completion if the items being converted are in the resource manifest and have been update succesfully, they will now be in the State_Ready state.</returns>
		/// <remarks>
		/// This method is obsolete.
		/// 
		/// This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.
		/// </remarks>
		[Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
		public Task<EndDocumentConversionResult> EndDocumentConversionAsync(string source_url, string document_url, string plaintext_url, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // None of the three URLs is converted to a native buffer, so no release step follows.
            string tempsource_url = source_url;
            string tempdocument_url = document_url;
            string tempplaintext_url = plaintext_url;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<EndDocumentConversionResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<EndDocumentConversionResult>;

			var task = ScheduleRequest<EndDocumentConversionResult>(
				userData =>
				{
					// The URLs are passed in the order source, document, plaintext, which must
					// match the native parameter order.
					nvEndDocumentConversion_Async(_projectId, tempsource_url, tempdocument_url, tempplaintext_url, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Request the plain text for the specified resource or source
		/// </summary>
		/// <param name="id">Id of the resource or source to retrieve the plain text from</param>
		/// <param name="stripWhitespace">Whether or not the whitespace should be stripped out of plain text file.</param>
		public Task<GetPlainTextResult> GetPlainTextAsync(string id, bool stripWhitespace)
		{
		    // stripWhitespace is forwarded with CancellationToken.None and a null progress.
		    return GetPlainTextAsync(id, stripWhitespace, CancellationToken.None, null);
		}

		/// <summary>
		/// Request the plain text for the specified resource or source
		/// </summary>
		/// <param name="id">Id of the resource or source to retrieve the plain text from</param>
		/// <param name="stripWhitespace">Whether or not the whitespace should be stripped out of plain text file.</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		public Task<GetPlainTextResult> GetPlainTextAsync(string id, bool stripWhitespace, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            string tempid = id;
            // The bool is copied as a value, and the lambda captures that copy.
            bool tempstripWhitespace = stripWhitespace;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<GetPlainTextResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<GetPlainTextResult>;

			var task = ScheduleRequest<GetPlainTextResult>(
				userData =>
				{
					// The ID and the stripWhitespace flag reach native code exactly as the caller
					// gave them.
					nvGetPlainText_Async(_projectId, tempid, tempstripWhitespace, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Will subscribe to specified object.
		/// </summary>
		/// <param name="objectGuid">Object that will be subscribed</param>
		/// <param name="flags">A flag that determines whether removal of the specified object will deliver one of the flagged notification types</param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToObjectResult> SubscribeToObjectAsync(string objectGuid, int flags)
		{
		    // This short overload forwards objectGuid and flags with no cancellation and no
		    // progress.
		    return SubscribeToObjectAsync(objectGuid, flags, CancellationToken.None, null);
		}

		/// <summary>
		/// Will subscribe to specified object.
		/// </summary>
		/// <param name="objectGuid">Object that will be subscribed</param>
		/// <param name="flags">A flag that determines whether removal of the specified object will deliver one of the flagged notification types</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToObjectResult> SubscribeToObjectAsync(string objectGuid, int flags, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            string tempobjectGuid = objectGuid;
            // flags is not checked on this side, so any bit pattern, including zero, is passed
            // through to the native call.
            int tempflags = flags;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<SubscribeToObjectResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<SubscribeToObjectResult>;

			var task = ScheduleRequest<SubscribeToObjectResult>(
				userData =>
				{
					// The result type carries the subscription ID that UnsubscribeAsync later
					// takes.
					nvSubscribeToObject_Async(_projectId, tempobjectGuid, tempflags, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Will subscribe to specified object  type.
		/// </summary>
		/// <param name="objectTypeID">Object that will be subscribed</param>
		/// <param name="flags">A flag that determines whether removal of the specified object will deliver one of the flagged notification types</param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToObjectTypeResult> SubscribeToObjectTypeAsync(int objectTypeID, int flags)
		{
		    // objectTypeID and flags are forwarded unchanged.
		    return SubscribeToObjectTypeAsync(objectTypeID, flags, CancellationToken.None, null);
		}

		/// <summary>
		/// Will subscribe to specified object  type.
		/// </summary>
		/// <param name="objectTypeID">Object that will be subscribed</param>
		/// <param name="flags">A flag that determines whether removal of the specified object will deliver one of the flagged notification types</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToObjectTypeResult> SubscribeToObjectTypeAsync(int objectTypeID, int flags, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // Neither integer is range-checked here, and both are copied as they are for the
            // lambda to capture.
            int tempobjectTypeID = objectTypeID;
            int tempflags = flags;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<SubscribeToObjectTypeResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<SubscribeToObjectTypeResult>;

			var task = ScheduleRequest<SubscribeToObjectTypeResult>(
				userData =>
				{
					// The type ID and the flags go to native code in that order, followed by the
					// callbacks and userData.
					nvSubscribeToObjectType_Async(_projectId, tempobjectTypeID, tempflags, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Will subscribe to specified objects.
		/// </summary>
		/// <param name="objectGuids">List of objects that are to be subscribed</param>
		/// <param name="flags">A flag that determines whether removal of the specified object will deliver one of the flagged notification types</param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToObjectsResult> SubscribeToObjectsAsync(List<string> objectGuids, int flags)
		{
		    // The list is forwarded as the caller gave it. Conversion happens in the full
		    // overload.
		    return SubscribeToObjectsAsync(objectGuids, flags, CancellationToken.None, null);
		}

		/// <summary>
		/// Will subscribe to specified objects.
		/// </summary>
		/// <param name="objectGuids">List of objects that are to be subscribed</param>
		/// <param name="flags">A flag that determines whether removal of the specified object will deliver one of the flagged notification types</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToObjectsResult> SubscribeToObjectsAsync(List<string> objectGuids, int flags, CancellationToken cancellationToken, IProgress<int> progress)
		{
            // Disposal is checked before StringArrayFromStringList, so a throw leaves no native
            // array behind.
            ThrowIfDisposed();
            // The list is copied into a native string array that this method owns until
            // ReleaseStringArray below.
            nint tempobjectGuids = Conversions.StringArrayFromStringList(objectGuids);
            int tempflags = flags;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<SubscribeToObjectsResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<SubscribeToObjectsResult>;

			var task = ScheduleRequest<SubscribeToObjectsResult>(
				userData =>
				{
					// Native code receives the converted array pointer, not the List.
					nvSubscribeToObjects_Async(_projectId, tempobjectGuids, tempflags, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;

            // The native string array built from objectGuids is released after scheduling, never
            // before. The lambda passes this same pointer to nvSubscribeToObjects_Async.
            Conversions.ReleaseStringArray(tempobjectGuids);

			return task;
		}

		/// <summary>
		/// Will subscribe to specified object type.
		/// </summary>
		/// <param name="objectTypeIDs">List of object type IDs</param>
		/// <param name="flags">A flag that determines whether removal of the specified object will deliver one of the flagged notification types</param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToObjectTypesResult> SubscribeToObjectTypesAsync(List<int> objectTypeIDs, int flags)
		{
		    // This overload forwards the type ID list unchanged, with no cancellation and a null
		    // progress.
		    return SubscribeToObjectTypesAsync(objectTypeIDs, flags, CancellationToken.None, null);
		}

		/// <summary>
		/// Will subscribe to specified object type.
		/// </summary>
		/// <param name="objectTypeIDs">List of object type IDs</param>
		/// <param name="flags">A flag that determines whether removal of the specified object will deliver one of the flagged notification types</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToObjectTypesResult> SubscribeToObjectTypesAsync(List<int> objectTypeIDs, int flags, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // The list becomes a native Int32 array that this method owns until ReleaseInt32Array
            // below.
            nint tempobjectTypeIDs = Conversions.Int32ArrayFromInt32List(objectTypeIDs);
            int tempflags = flags;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<SubscribeToObjectTypesResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<SubscribeToObjectTypesResult>;

			var task = ScheduleRequest<SubscribeToObjectTypesResult>(
				userData =>
				{
					// The pointer captured here is the one released after ScheduleRequest returns.
					nvSubscribeToObjectTypes_Async(_projectId, tempobjectTypeIDs, tempflags, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;

            // This is the matching release for Int32ArrayFromInt32List. It must stay below
            // ScheduleRequest so the pointer still exists when the lambda hands it to
            // nvSubscribeToObjectTypes_Async.
            Conversions.ReleaseInt32Array(tempobjectTypeIDs);

			return task;
		}

		/// <summary>
		/// Will subscribe to specified event type.
		/// </summary>
		/// <param name="eventType">Type of event</param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToEventTypeResult> SubscribeToEventTypeAsync(int eventType)
		{
		    // eventType is forwarded with CancellationToken.None and a null progress.
		    return SubscribeToEventTypeAsync(eventType, CancellationToken.None, null);
		}

		/// <summary>
		/// Will subscribe to specified event type.
		/// </summary>
		/// <param name="eventType">Type of event</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will contain a result with an id for the subscription</returns>
		public Task<SubscribeToEventTypeResult> SubscribeToEventTypeAsync(int eventType, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // eventType is not validated here and reaches the native call unchanged.
            int tempeventType = eventType;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<SubscribeToEventTypeResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<SubscribeToEventTypeResult>;

			var task = ScheduleRequest<SubscribeToEventTypeResult>(
				userData =>
				{
					nvSubscribeToEventType_Async(_projectId, tempeventType, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Will unsubscribe to specified subscription.
		/// </summary>
		/// <param name="subscriptionID">ID of subscription</param>
		/// <returns>A task for this method that will contain a result</returns>
		public Task<UnsubscribeResult> UnsubscribeAsync(ulong subscriptionID)
		{
		    // The subscription ID is a ulong, the same width as the one passed to the native call.
		    return UnsubscribeAsync(subscriptionID, CancellationToken.None, null);
		}

		/// <summary>
		/// Will unsubscribe to specified subscription.
		/// </summary>
		/// <param name="subscriptionID">ID of subscription</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will contain a result</returns>
		public Task<UnsubscribeResult> UnsubscribeAsync(ulong subscriptionID, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // The ulong is copied as a value and needs no release.
            ulong tempsubscriptionID = subscriptionID;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<UnsubscribeResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<UnsubscribeResult>;

			var task = ScheduleRequest<UnsubscribeResult>(
				userData =>
				{
					// Only one subscription ID is sent. UnsubscribeFromSubscriptionsAsync handles
					// a list.
					nvUnsubscribe_Async(_projectId, tempsubscriptionID, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Will unsubscribe to specified list of subscriptions.
		/// </summary>
		/// <param name="subscriptionIds">List of subscription Ids</param>
		/// <returns>A task for this method that will contain a result</returns>
		public Task<UnsubscribeFromSubscriptionsResult> UnsubscribeFromSubscriptionsAsync(List<ulong> subscriptionIds)
		{
		    // The list is forwarded as given. Conversion happens in the full overload.
		    return UnsubscribeFromSubscriptionsAsync(subscriptionIds, CancellationToken.None, null);
		}

		/// <summary>
		/// Will unsubscribe to specified list of subscriptions.
		/// </summary>
		/// <param name="subscriptionIds">List of subscription Ids</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will contain a result</returns>
		public Task<UnsubscribeFromSubscriptionsResult> UnsubscribeFromSubscriptionsAsync(List<ulong> subscriptionIds, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // The IDs are copied into a native array that this method owns until
            // ReleaseSubscriptionIdArray below.
            nint tempsubscriptionIds = Conversions.SubscriptionIdArrayFromSubscriptionIdList(subscriptionIds);

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<UnsubscribeFromSubscriptionsResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<UnsubscribeFromSubscriptionsResult>;

			var task = ScheduleRequest<UnsubscribeFromSubscriptionsResult>(
				userData =>
				{
					// The lambda passes the converted array pointer, which stays unreleased until
					// ScheduleRequest has returned.
					nvUnsubscribeFromSubscriptions_Async(_projectId, tempsubscriptionIds, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;

            // This releases the native ID array made from subscriptionIds. The order matches the
            // other list-based calls: convert, schedule, then release.
            Conversions.ReleaseSubscriptionIdArray(tempsubscriptionIds);

			return task;
		}

		/// <summary>
		/// Method to test generics
		/// </summary>
		/// <param name="value">Object being tested</param>
		/// <returns>Generic returned from test call</returns>
		public Task<TestGenericResult> TestGenericAsync(object value)
		{
		    // value is forwarded as an object. It is converted to a native generic only in the
		    // full overload.
		    return TestGenericAsync(value, CancellationToken.None, null);
		}

		/// <summary>
		/// Method to test generics
		/// </summary>
		/// <param name="value">Object being tested</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>Generic returned from test call</returns>
		public Task<TestGenericResult> TestGenericAsync(object value, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // ObjectToGeneric builds a native value that this method owns until ReleaseGeneric
            // below.
            nint tempvalue = Conversions.ObjectToGeneric(value);

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<TestGenericResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<TestGenericResult>;

			var task = ScheduleRequest<TestGenericResult>(
				userData =>
				{
					nvTestGeneric_Async(_projectId, tempvalue, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;

            // This releases the generic built by ObjectToGeneric. It comes after ScheduleRequest
            // because the lambda reads tempvalue when it calls nvTestGeneric_Async.
            Conversions.ReleaseGeneric(tempvalue);

			return task;
		}

		/// <summary>
		/// Method to test dictionaries
		/// </summary>
		/// <param name="dictionary">Dictionary being tested</param>
		/// <returns>Dictionary returned from test call</returns>
		public Task<TestDictionaryResult> TestDictionaryAsync(Dictionary<string, object> dictionary)
		{
		    return TestDictionaryAsync(dictionary, CancellationToken.None, null);
		}

		/// <summary>
		/// Method to test dictionaries
		/// </summary>
		/// <param name="dictionary">Dictionary being tested</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>Dictionary returned from test call</returns>
		public Task<TestDictionaryResult> TestDictionaryAsync(Dictionary<string, object> dictionary, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // The dictionary becomes a native struct before scheduling, and ReleaseDictionary
            // frees it afterwards.
            nint tempdictionary = Conversions.DictionaryToCStruct(dictionary);

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<TestDictionaryResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<TestDictionaryResult>;

			var task = ScheduleRequest<TestDictionaryResult>(
				userData =>
				{
					nvTestDictionary_Async(_projectId, tempdictionary, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;

            // This releases the native dictionary built from the argument once scheduling has
            // returned, and the lambda has already captured the pointer.
            Conversions.ReleaseDictionary(tempdictionary);

			return task;
		}

		/// <summary>
		/// A long running service call for testing
		/// </summary>
		/// <returns>A task for this method that will only return success and does not do anything</returns>
		public Task<LongRunningCallResult> LongRunningCallAsync()
		{
		    // This forwards with no cancellation and a null progress, so the caller has no way to
		    // stop this long-running call.
		    return LongRunningCallAsync(CancellationToken.None, null);
		}

		/// <summary>
		/// A long running service call for testing
		/// </summary>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will only return success and does not do anything</returns>
		public Task<LongRunningCallResult> LongRunningCallAsync(CancellationToken cancellationToken, IProgress<int> progress)
		{
            // The call takes no arguments, so nothing needs converting or releasing.
            ThrowIfDisposed();

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<LongRunningCallResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<LongRunningCallResult>;

			var task = ScheduleRequest<LongRunningCallResult>(
				userData =>
				{
					nvLongRunningCall_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// A long running service call for testing
		/// </summary>
		/// <param name="delaySeconds">Amount of time to delay between comitting changes</param>
		/// <returns>A task for this method that will only return success and does not do anything</returns>
		public Task<LongRunningWriteCallResult> LongRunningWriteCallAsync(int delaySeconds)
		{
		    // delaySeconds is forwarded unchanged, with no cancellation.
		    return LongRunningWriteCallAsync(delaySeconds, CancellationToken.None, null);
		}

		/// <summary>
		/// A long running service call for testing
		/// </summary>
		/// <param name="delaySeconds">Amount of time to delay between comitting changes</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will only return success and does not do anything</returns>
		public Task<LongRunningWriteCallResult> LongRunningWriteCallAsync(int delaySeconds, CancellationToken cancellationToken, IProgress<int> progress)
		{
            ThrowIfDisposed();
            // No range check is made here, so zero or negative delays reach the native call as
            // they are.
            int tempdelaySeconds = delaySeconds;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<LongRunningWriteCallResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<LongRunningWriteCallResult>;

			var task = ScheduleRequest<LongRunningWriteCallResult>(
				userData =>
				{
					// The delay is sent as an int, in seconds as the parameter name states.
					nvLongRunningWriteCall_Async(_projectId, tempdelaySeconds, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// An unimplemented call for testing
		/// </summary>
		/// <returns>A task for this method that will always return an unimplemented service scenario</returns>
		public Task<UnimplementedCallResult> UnimplementedCallAsync()
		{
		    // This forwards with CancellationToken.None and a null progress.
		    return UnimplementedCallAsync(CancellationToken.None, null);
		}

		/// <summary>
		/// An unimplemented call for testing
		/// </summary>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will always return an unimplemented service scenario</returns>
		public Task<UnimplementedCallResult> UnimplementedCallAsync(CancellationToken cancellationToken, IProgress<int> progress)
		{
            // This call takes no arguments, so only the disposal check runs before the delegates.
            ThrowIfDisposed();

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<UnimplementedCallResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<UnimplementedCallResult>;

			var task = ScheduleRequest<UnimplementedCallResult>(
				userData =>
				{
					nvUnimplementedCall_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

		/// <summary>
		/// Test to check argument validations
		/// </summary>
		/// <param name="intValue1">1st integer value</param>
		/// <param name="stringValue1">1st string value that is non-empty</param>
		/// <param name="stringValue2">2nd string that can be empty</param>
		/// <param name="stringValue3">Guid string value in format like, 3F2504E0-4F89-11D3-9A0C-0305E82C3301 but is a validated string</param>
		/// <param name="stringArray">A list of strings that is validated as 'non-null Pointers' (as a list of pointers) and the pointer values should not point to NULL for each of them.</param>
		/// <param name="intrestarray">An implementation of a validation where C# side generates an int* to be passed. Also tests the rest arguments implementation where the argument needs to be the last parameter other than cancellation and progress objects. This will generate a warning for C++ side not to add additional parameters after this.</param>
		/// <param name="uintrestarray">An implementation of a validation where C# side generates an uint* to be passed. Also tests the rest arguments implementation where the argument needs to be the last parameter other than cancellation and progress objects. This will generate a warning for C++ side not to add additional parameters after this.</param>
		public Task<ArgumentValidationsResult> ArgumentValidationsAsync(int intValue1, string stringValue1, string stringValue2, string stringValue3, List<string> stringArray, int intrestarray, uint uintrestarray)
		{
		    // All seven arguments are forwarded in the same order the full overload declares, with
		    // no cancellation and a null progress.
		    return ArgumentValidationsAsync(intValue1, stringValue1, stringValue2, stringValue3, stringArray, intrestarray, uintrestarray, CancellationToken.None, null);
		}

		/// <summary>
		/// Test to check argument validations
		/// </summary>
		/// <param name="intValue1">1st integer value</param>
		/// <param name="stringValue1">1st string value that is non-empty</param>
		/// <param name="stringValue2">2nd string that can be empty</param>
		/// <param name="stringValue3">Guid string value in format like, 3F2504E0-4F89-11D3-9A0C-0305E82C3301 but is a validated string</param>
		/// <param name="stringArray">A list of strings that is validated as 'non-null Pointers' (as a list of pointers) and the pointer values should not point to NULL for each of them.</param>
		/// <param name="intrestarray">An implementation of a validation where C# side generates an int* to be passed. Also tests the rest arguments implementation where the argument needs to be the last parameter other than cancellation and progress objects. This will generate a warning for C++ side not to add additional parameters after this.</param>
		/// <param name="uintrestarray">An implementation of a validation where C# side generates an uint* to be passed. Also tests the rest arguments implementation where the argument needs to be the last parameter other than cancellation and progress objects. This will generate a warning for C++ side not to add additional parameters after this.</param>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		public Task<ArgumentValidationsResult> ArgumentValidationsAsync(int intValue1, string stringValue1, string stringValue2, string stringValue3, List<string> stringArray, int intrestarray, uint uintrestarray, CancellationToken cancellationToken, IProgress<int> progress)
		{
            // Disposal is checked before the string array conversion, so a throw leaves no native
            // buffer.
            ThrowIfDisposed();
            int tempintValue1 = intValue1;
            string tempstringValue1 = stringValue1;
            string tempstringValue2 = stringValue2;
            string tempstringValue3 = stringValue3;
            // This is the only argument converted into a native buffer, and it is released after
            // scheduling.
            nint tempstringArray = Conversions.StringArrayFromStringList(stringArray);
            // The rest values are copied as plain int and uint values, with no native array built
            // for them.
            int tempintrestarray = intrestarray;
            uint tempuintrestarray = uintrestarray;

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<ArgumentValidationsResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<ArgumentValidationsResult>;

			var task = ScheduleRequest<ArgumentValidationsResult>(
				userData =>
				{
					// The argument order must match the native signature. The two rest values come
					// last, before the callbacks and userData.
					nvArgumentValidations_Async(_projectId, tempintValue1, tempstringValue1, tempstringValue2, tempstringValue3, tempstringArray, tempintrestarray, tempuintrestarray, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;

            // Of all the arguments, only stringArray was turned into a native buffer, so it is the
            // only one released here. The strings and the two rest values need no release step.
            Conversions.ReleaseStringArray(tempstringArray);

			return task;
		}

		/// <summary>
		/// Method to obtain XPath to (current) XML for current node-chart selection in DOT file format.
		/// </summary>
		/// <returns>A task for this method that will only return the Dot file along with any errors</returns>
		public Task<GetCurrentStructureAsDotFileResult> GetCurrentStructureAsDotFileAsync()
		{
		    // This forwards with CancellationToken.None and a null progress.
		    return GetCurrentStructureAsDotFileAsync(CancellationToken.None, null);
		}

		/// <summary>
		/// Method to obtain XPath to (current) XML for current node-chart selection in DOT file format.
		/// </summary>
		/// <param name="cancellationToken">A object used to cancel the service call, you can use the <see cref="CancellationToken.None"/> if cancellation is not required.</param>
		/// <param name="progress">An <see cref="IProgress{T}"/> object that an be used to receive progress updates for this method which can
		/// be used to perform cancellation, updating UI, etc. This can be <see langword="null"/></param>
		/// <returns>A task for this method that will only return the Dot file along with any errors</returns>
		public Task<GetCurrentStructureAsDotFileResult> GetCurrentStructureAsDotFileAsync(CancellationToken cancellationToken, IProgress<int> progress)
		{
            // There are no arguments to convert, so nothing is released before the return.
            ThrowIfDisposed();

			// Saving this in a variable is not just an optimization!
			// It's to ensure that the object doesn't get removed due to garbage collection, and another object")]
			// taking it's place so that the wrong callback gets called.
			InternalStartCallback startCallback = ExecuteStartCallback;
			InternalCompletionCallback completionCallback = ExecuteCompletion<GetCurrentStructureAsDotFileResult>;
			InternalUpdateCallback updateCallback = ExecuteProgressUpdate<GetCurrentStructureAsDotFileResult>;

			var task = ScheduleRequest<GetCurrentStructureAsDotFileResult>(
				userData =>
				{
					// Only the project ID and the callbacks are passed to the native call.
					nvGetCurrentStructureAsDotFile_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
				}, 
				completionCallback, updateCallback, 
				cancellationToken, progress).Task;


			return task;
		}

	#endregion // #region Implementation of methods
	}
}
