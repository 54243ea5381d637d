/*
 * Drives project, folder, node, coding and source operations end to end through TestProject.
 * TestProject exposes Stack, Project and FilePath, and its Document and Node helpers return the id
 * of the item they create. Each test opens its own TestProject in a using block. Results come back
 * as DTOs, and their ErrorCode is checked alongside the payload. Several tests write to file paths
 * the service hands out, such as import requests and fetched or exported URLs, and then pass those
 * paths back in or check that the service has removed them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZENMEREX.NVivo.Services;
using static NVivo.Services.Tests.TestProject;

namespace NVivo.Services.Tests
{
	/// <summary>
	/// Projects, folders, nodes, coding and sources: StackServices -> Slayer -> the slayer.dll stand-in.
	/// </summary>
	public class SlayerProjectAndSourceTests
	{
		[Fact]
		public async Task CreateOpenCloseProject()
		{
			using (var t = new TestProject())
			{
				Assert.True(t.Stack.StackStarted);
				await t.Document("Interview 1", "We met on Monday.");
				t.Project.Close();
				// After Close, the same file is reopened through Stack, so the reads that follow
				// show what was written to the project file.
				t.Project = t.Stack.OpenProject(t.FilePath, false, 1, null);
				Assert.Equal("Study", (await t.Project.GetProjectTitleAsync()).projectTitle);
				var contents = await t.Project.GetFolderContentsAsync(Internals, 0);
				Assert.Equal("Interview 1", contents.folderContents.Single().theBusinessObject.name);
				// Opening a nonexistent path throws ExternalException rather than returning a
				// result. Its ErrorCode carries 2.
				var missing = Assert.Throws<ExternalException>(() => t.Stack.OpenProject(t.FilePath + ".missing", false, 1, null));
				Assert.Equal(2, missing.ErrorCode);
			}
		}

		[Fact]
		public async Task ProjectPropertiesAndSettings()
		{
			using (var t = new TestProject())
			{
				var properties = (await t.Project.GetProjectPropertiesAsync()).projectProperties;
				Assert.Equal("Ann Lee", properties.users.Single().userName);
				properties.title = "Renamed study";
				Assert.Equal(0, (await t.Project.SetProjectPropertiesAsync(properties)).ErrorCode);
				Assert.Equal("Renamed study", (await t.Project.GetProjectTitleAsync()).projectTitle);
				// The identifier returned on its own must match the id inside the properties read
				// earlier.
				Assert.Equal((await t.Project.GetProjectIdentifierAsync()).projectIdentifier, properties.id.guid);
				// A distinct count of 3 shows that the three GUIDs from one call all differ.
				Assert.Equal(3, (await t.Project.GetGuidsAsync(3)).results.Distinct().Count());

				ulong before = (await t.Project.GetCurrentProjectSizeAsync()).currentProjectSize;
				string doc = await t.Document("Notes", new string('x', 5000));
				// The size must grow by at least the 5000 characters added. The >= leaves room for
				// any extra storage.
				Assert.True((await t.Project.GetCurrentProjectSizeAsync()).currentProjectSize >= before + 5000);
				// 1 << 20 is 1,048,576.
				Assert.True((await t.Project.GetMaxItemSizeAsync()).maxItemSize == 1 << 20);

				await t.Project.SetIndexLanguageAsync(3);
				Assert.Equal(3, (await t.Project.GetIndexLanguageAsync()).indexLanguage);
				await t.Project.SetStopWordsForIndexLanguageAsync(new List<string> { "um", "uh" }, 2);
				Assert.Equal(new[] { "um", "uh" }, (await t.Project.GetStopWordsForIndexLanguageAsync(2)).stopWords);
				await t.Project.ResetStopWordsForIndexLanguageAsync(2);
				// After the reset, the list for language 2 must equal that language's defaults, so
				// the two custom words are gone.
				Assert.Equal((await t.Project.GetDefaultStopWordsForIndexLanguageAsync(2)).stopWords, (await t.Project.GetStopWordsForIndexLanguageAsync(2)).stopWords);

				await t.Project.UpdateGeneralPropertiesAsync(Id(doc), false, new Dictionary<string, object> { { "name", "Field notes" } });
				// The path joins the folder name and the new name with a backslash, which shows
				// the rename took effect.
				Assert.Equal("Internals\\Field notes", (await t.Project.GetAbsolutePathToObjectAsync(doc)).path);
				Assert.Equal(0, (await t.Project.DeleteAsync(new List<string> { doc }, false)).ErrorCode);
				Assert.Equal(2, (await t.Project.GetSourceAsync(doc)).ErrorCode);
			}
		}

		[Fact]
		public async Task FoldersAndContainers()
		{
			using (var t = new TestProject())
			{
				var folder = await t.Project.CreateFolderAsync(General("Round 1", Internals), false, None);
				Assert.Equal(0, folder.ErrorCode);
				// A second folder with the same name under the same parent is refused with 3.
				Assert.Equal(3, (await t.Project.CreateFolderAsync(General("Round 1", Internals), false, None)).ErrorCode);
				await t.Project.RenameFolderAsync(folder.guid, "First round");
				await t.Project.UpdateFolderNameAndDescriptionAsync(folder.guid, "First round", "Spring interviews");
				Assert.Equal("Spring interviews", (await t.Project.GetFolderPropertiesAsync(folder.guid)).folderProperties.theBusObjCommonProperties.description);
				Assert.Contains((await t.Project.GetAllFoldersAsync()).folders, f => f.folderId == folder.guid && f.name == "First round");

				string doc = await t.Document("Interview 1", "text");
				var moved = await t.Project.MoveIntoContainerAsync(folder.guid, new List<string> { doc });
				Assert.Equal(folder.guid, moved.movedBusinessObjectsNameAndOwner.Single().owner);
				var copied = await t.Project.CopyIntoContainerAsync(folder.guid, new List<string> { doc });
				// The moved original already holds the name inside the folder, so the copy gets "
				// (2)" appended.
				Assert.Equal("Interview 1 (2)", copied.copiedBusinessObjectsNameAndOwner.Single().name);
				// The folder now holds the moved original and its copy.
				Assert.Equal(2, (await t.Project.GetFolderContentsAsync(folder.guid, 0)).folderContents.Count);

				Assert.Equal(0, (await t.Project.DeleteFoldersAsync(new List<string> { folder.guid })).ErrorCode);
				// Deleting the folder also deletes the document that was moved into it.
				Assert.Equal(2, (await t.Project.GetSourceAsync(doc)).ErrorCode);
				// Deleting the system Internals folder returns a nonzero code.
				Assert.NotEqual(0, (await t.Project.DeleteFoldersAsync(new List<string> { Internals })).ErrorCode);
			}
		}

		[Fact]
		public async Task Nodes()
		{
			using (var t = new TestProject())
			{
				string theme = await t.Node("Theme");
				string other = await t.Node("Other");
				var update = NodeInfo("Trust");
				// Setting parentId in the update moves the node under other as well as renaming
				// it.
				update.parentId = other;
				await t.Project.UpdateNodePropertiesAsync(theme, update);
				var read = (await t.Project.GetNodePropertiesAsync(theme)).nodeProperties;
				Assert.Equal("Trust", read.generalProperties.name);
				Assert.Equal(other, read.parentId);
				Assert.Equal(theme, (await t.Project.FindNodeIdByNameAsync("Trust", other)).nodeId);

				string doc = await t.Document("Interview", "I trust them.");
				await t.Project.CodeEntireOnExistingNodesAsync(new List<BusinessObjectIdDto> { Id(theme) }, new List<BusinessObjectIdDto> { Id(doc) });
				// Merging theme into other carries its coding across. Afterwards other has one
				// reference in one source, and theme no longer resolves.
				await t.Project.MergeNodesAsync(new List<string> { theme }, other, 0, true);
				var counts = await t.Project.GetNodeRelatedCountsAsync(other);
				Assert.Equal(1, counts.nodeReferenceCount);
				Assert.Equal(1, counts.sourceCount);
				Assert.Equal(2, (await t.Project.GetNodePropertiesAsync(theme)).ErrorCode);
			}
		}

		[Fact]
		public async Task CodingSourceContentAtNodes()
		{
			using (var t = new TestProject())
			{
				string doc = await t.Document("Interview", "Money was tight. Family helped.");
				string node = await t.Node("Support");
				// Start 17 and length 14 select "Family helped.". "Money was tight." plus the
				// space after it take 17 characters, and "Family helped." is 14.
				var range = new SourceRangesDto { sourceId = Id(doc), ranges = new List<RangeDto> { new RangeDto { start = 17, length = 14 } }, referenceTypeId = 0 };
				Assert.Equal(0, (await t.Project.CodeOnExistingNodesAsync(new List<BusinessObjectIdDto> { Id(node) }, new List<SourceRangesDto> { range })).ErrorCode);

				var coding = (await t.Project.FindNodesCodingSourceAsync(doc, new List<string>(), false)).codingNodes.Single();
				Assert.Equal("Support", coding.nodeName);
				string reference = coding.referenceRanges.Single().referenceId.guid;
				var fetched = await t.Project.FetchNodeReferencesPlainTextContentAsync(new List<ReferenceContextDto> { new ReferenceContextDto { referenceId = reference } });
				Assert.Equal("Family helped.", File.ReadAllText(fetched.url).Trim());

				var part = new SourceRangesDeprecatedDto { sourceId = doc, ranges = new List<RangeDto> { new RangeDto { start = 17, length = 7 } } };
				// Uncoding 17 to 24 removes "Family " (7 characters), which leaves one reference
				// of length 7 for "helped.".
				await t.Project.UncodeAsync(new List<string> { node }, new List<SourceRangesDeprecatedDto> { part });
				Assert.Equal(7, (await t.Project.FindNodesCodingSourceAsync(doc, new List<string>(), false)).codingNodes.Single().referenceRanges.Single().range.length);

				// A coded range is not coding of the whole source, so this stays false until the
				// whole document is coded.
				Assert.False((await t.Project.HasCodeEntireAsync(doc, new List<string> { node })).hasCodeEntire);
				await t.Project.CodeEntireOnExistingNodesAsync(new List<BusinessObjectIdDto> { Id(node) }, new List<BusinessObjectIdDto> { Id(doc) });
				Assert.True((await t.Project.HasCodeEntireAsync(doc, new List<string> { node })).hasCodeEntire);
				Assert.Equal(new[] { node }, (await t.Project.FindNodesCodingSourcesAsync(new List<string> { doc })).nodeIds);
			}
		}

		[Fact]
		public async Task CreateAndImportSources()
		{
			using (var t = new TestProject())
			{
				var noData = new DataSourceDto { buffer = new byte[0], plainText = "" };
				var audio = await t.Project.CreateAudioAsync(General("Call", ""), noData, false, NoClassification());
				var video = await t.Project.CreateVideoAsync(General("Focus group", ""), noData, false, NoClassification());
				var external = await t.Project.CreateExternalAsync(new ExternalPropertiesDto { generalProperties = General("Book", ""), filePath = "/books/b.pdf",
					contentType = "", unitType = "page", locationDescription = "shelf", mimeType = "application/pdf" }, noData, false, NoClassification(), None);

				string pdfFile = (await t.Project.ImportFileRequestAsync()).url;
				File.WriteAllText(pdfFile, "%PDF-1.4 report");
				var pdf = await t.Project.ImportPDFAsync(pdfFile, "Report", Id(""), 42, "");
				string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
				File.WriteAllText(csv, "Name,Age\nAnn,40\nBob,31\n");
				var dataset = await t.Project.ImportDatasetAsync(csv, "Survey", Id(""), 0, new List<ImportDatasetColumnDto>(), None);
				var stream = await t.Project.ImportStreamAsync(csv, "Recording", Id(""), 31, 60, 0, 7, 0, "", "", "");
				File.Delete(csv);

				// All six creates and imports must report 0 before their types are compared.
				Assert.All(new ResultBase[] { audio, video, external, pdf, dataset, stream }, r => Assert.Equal(0, r.ErrorCode));
				var types = (await t.Project.GetFolderContentsAsync(Internals, 1)).folderContents.ToDictionary(c => c.theBusinessObject.name, c => c.theBusinessObject.type);
				// Each item name maps to the type number the engine reports. The same number for
				// Call and Recording shows that the audio create and the stream import produce one
				// type.
				Assert.Equal(new Dictionary<string, int> { { "Call", 31 }, { "Focus group", 32 }, { "Report", 34 }, { "Survey", 48 }, { "Recording", 31 } }, types);
				// The external item is listed in its own system folder, not under Internals.
				Assert.Equal(external.guid, (await t.Project.GetFolderContentsAsync(Slayer.NVIVO_SYSTEM_EXTERNALS_FOLDER_ID, 2)).folderContents.Single().theBusinessObject.identifier);
				// The 42 passed to the PDF import is read back as the checksum.
				Assert.Equal(42, (await t.Project.GetPDFExtendedPropertiesAsync(pdf.guid)).checksum);
				// The CSV has two data lines under the header.
				Assert.Equal(2, (await t.Project.GetDatasetExtendedPropertiesAsync(dataset.guid)).rowCount);
			}
		}

		[Fact]
		public async Task ReadAndEditSources()
		{
			using (var t = new TestProject())
			{
				var doc = await t.Project.CreateDocumentAsync(General("Memo to self", Internals), new DataSourceDto { buffer = new byte[0], plainText = "Line one.\n\n  Line two." },
					false, NoClassification(), new Dictionary<string, object> { { "mimeType", "text/plain" } });
				Assert.Equal("Memo to self", (await t.Project.GetSourcePropertiesAsync(doc.guid)).sourceProperties.name);
				Assert.Equal("text/plain", (await t.Project.GetDocumentExtendedPropertiesAsync(doc.guid)).properties.mimeType);
				// With true, the line break, blank line and leading spaces between the sentences
				// collapse into one space.
				Assert.Equal("Line one. Line two.", File.ReadAllText((await t.Project.GetPlainTextAsync(doc.guid, true)).url));

				Assert.Equal(0, (await t.Project.EnterEditModeAsync(doc.guid, None)).ErrorCode);
				// A second entry into edit mode on a source already being edited returns 2.
				Assert.Equal(2, (await t.Project.EnterEditModeAsync(doc.guid, None)).ErrorCode);
				string edited = (await t.Project.ImportFileRequestAsync()).url;
				File.WriteAllText(edited, "Rewritten.");
				await t.Project.UpdateDocumentAsync(edited, Id(doc.guid), new DocumentPropertiesDto { mimeType = "text/plain" }, new List<ReferenceRangeIdDto>(),
					new List<ReferenceRangeDto>(), new List<string>(), None);
				// Leaving edit mode reports its status in result, not in ErrorCode.
				Assert.Equal(0, (await t.Project.LeaveEditModeAsync(doc.guid)).result);
				Assert.Equal("Rewritten.", File.ReadAllText((await t.Project.GetPlainTextAsync(doc.guid, false)).url));

				string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
				File.WriteAllText(csv, "Name,Age\nCy,52\nAnn,40\nBob,31\n");
				string dataset = (await t.Project.ImportDatasetAsync(csv, "Survey", Id(""), 0, new List<ImportDatasetColumnDto>(), None)).guid;
				File.Delete(csv);
				// Given 2 and 0, the column list {0} and an ascending sort on column 0, the page
				// holds Ann and Bob. Cy, Ann and Bob sort to Ann, Bob, Cy, and only the first two
				// come back.
				var page = await t.Project.GetDatasetPageAsync(dataset, 2, 0, new List<int> { 0 }, new List<ColumnSortDto> { new ColumnSortDto { columnIndex = 0, ascending = true } }, new List<ColumnFilterDto>());
				// pageContent is a list of rows, each a list of the selected column values. Single
				// holds because only one column was requested.
				var rows = ((List<object>)page.pageContent).Cast<List<object>>().Select(r => (string)r.Single());
				Assert.Equal(new[] { "Ann", "Bob" }, rows);
			}
		}

		[Fact]
		public async Task FetchSourceData()
		{
			using (var t = new TestProject())
			{
				string doc = await t.Document("Interview", "Recorded on site.");
				var data = await t.Project.FetchDataAsync(doc);
				Assert.True(data.embeddedInDatabase);
				Assert.Equal("Recorded on site.", File.ReadAllText(data.url));
				// Signalling the end of the fetch is expected to delete the fetched file.
				Assert.Equal(0, (await t.Project.FinishedFetchingDataAsync(data.url)).ErrorCode);
				Assert.False(File.Exists(data.url));
			}
		}
	}
}
