/*
 * Drives ZENMEREX.NVivo.Services end to end from the console: StackServices creates a project file
 * and then opens it as an ISlayerProject, and every later call runs against that open project in
 * order. Each step feeds the ids returned by the one before it: the folder's guid owns the
 * document, and the document's and node's guids name the source and the node to code. The last two
 * queries read the coding back and print it. Nested using blocks dispose the project first and
 * then the stack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ZENMEREX.NVivo.Services;

namespace NVivoServicesExample
{
	/// <summary>
	/// Creates a project, opens it, creates a folder, a document and a node, codes the document at the node
	/// and prints what comes back. Usage: NVivoServices [project file]
	/// </summary>
	internal static class Program
	{
		private static async Task<int> Main(string[] args)
		{
			// Without an argument the project goes to a new, uniquely named file in the temp
			// folder, so repeated runs don't collide.
			string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N") + ".nvpx");
			// This one empty dictionary is passed as the last argument of every create call.
			var none = new Dictionary<string, object>();
			// A single value reused for both the document and the node.
			var noClassification = new ClassificationAttributeValuesDto { classificationId = new BusinessObjectIdDto { guid = "" }, attributeValueIds = new List<BusinessObjectIdDto>() };
			using (var stack = new StackServices())
			{
				Console.WriteLine("Stack {0}, schema {1}", stack.VersionString, stack.ProjectSchemaVersion);
				int created = stack.CreateProject(file, "Example project", "Made by the example", Environment.UserName, "EX", true, 1 << 20, none);
				Console.WriteLine("CreateProject {0} -> {1}", file, created);
				using (ISlayerProject project = stack.OpenProject(file, false, 1, null))
				{
					Console.WriteLine("Opened \"{0}\"", (await project.GetProjectPropertiesAsync()).projectProperties.title);

					// The folder is placed under Slayer's system-internals folder id, and its
					// returned guid becomes the document's owner below.
					var folder = await project.CreateFolderAsync(new GeneralPropertiesDto { name = "Interviews", description = "", ownerId = new BusinessObjectIdDto { guid = Slayer.NVIVO_SYSTEM_INTERNALS_FOLDER_ID } }, false, none);
					Console.WriteLine("Folder {0} \"{1}\" (error {2})", folder.guid, folder.name, folder.ErrorCode);

					var text = "I moved here for work. The neighbours helped us settle in.";
					// The text goes in as plainText with an empty byte buffer; the same local
					// string is used later to cut out the coded passages.
					var document = await project.CreateDocumentAsync(new GeneralPropertiesDto { name = "Interview 1", description = "", ownerId = new BusinessObjectIdDto { guid = folder.guid } },
						new DataSourceDto { buffer = new byte[0], plainText = text }, false, noClassification, none);
					Console.WriteLine("Document {0} (error {1})", document.guid, document.ErrorCode);

					var node = await project.CreateNodeAsync(new NodeDto { generalProperties = new ItemGeneralPropertiesDto { name = "Community", description = "", ownerId = "" }, parentId = "" },
						false, noClassification, new List<BusinessObjectIdDto>(), none);
					Console.WriteLine("Node {0} \"{1}\" (error {2})", node.guid, node.name, node.ErrorCode);

					// Start 23, length 35 covers characters 23 to 57 of the 58-character text,
					// which is exactly "The neighbours helped us settle in."
					var ranges = new List<SourceRangesDto> { new SourceRangesDto { sourceId = new BusinessObjectIdDto { guid = document.guid }, ranges = new List<RangeDto> { new RangeDto { start = 23, length = 35 } } } };
					var coded = await project.CodeOnExistingNodesAsync(new List<BusinessObjectIdDto> { new BusinessObjectIdDto { guid = node.guid } }, ranges);
					Console.WriteLine("Coded (error {0}, revision {1}, undoable {2})", coded.ErrorCode, coded.RevisionId, coded.Undoable);

					foreach (var item in (await project.GetNodeSummaryItemsAsync(node.guid)).nodeSummaryItems)
					{
						// P0 multiplies coverage by 100 and rounds it to a whole percent.
						Console.WriteLine("  {0}: {1} reference(s), coverage {2:P0}", item.sourceName, item.references, item.coverage);
					}
					foreach (var coding in (await project.FindNodesCodingSourceAsync(document.guid, new List<string>(), false)).codingNodes)
					{
						foreach (var reference in coding.referenceRanges)
						{
							// Each reference range is cut from the local text, so a range reaching
							// past its 58 characters would make Substring throw.
							Console.WriteLine("  \"{0}\" at {1}: \"{2}\"", coding.nodeName, reference.range.start, text.Substring(reference.range.start, reference.range.length));
						}
					}
				}
			}
			// The exit code is 0 whenever the run gets this far; the calls' error codes are only
			// printed.
			return 0;
		}
	}
}
