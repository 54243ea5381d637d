/*
 * Drives the analysis and service side of the project API end to end: memos and their links,
 * classifications and matrix export and import, text and word-frequency queries, predicate
 * queries, framework matrices, shortcuts, passwords and access levels, undo and saving, change
 * subscriptions, logging, export, document conversion and the test service. Each test opens its
 * own TestProject and builds the items it needs through it. It then checks both the returned
 * ErrorCode and the state that later calls read back. The small helpers fill the nested DTOs with
 * empty lists, so a test varies only the fields it cares about. They also unpack the untyped
 * predicate-query results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZENMEREX.NVivo.Services;
using static NVivo.Services.Tests.TestProject;

namespace NVivo.Services.Tests
{
	/// <summary>
	/// Memos, classifications, queries, matrices, shortcuts, permissions, undo, subscriptions, logging, export, conversion and diagnostics: StackServices -> Slayer -> the slayer.dll stand-in.
	/// </summary>
	public class SlayerAnalysisAndServiceTests
	{
		/// <summary>
		/// Fills every nested option object and list, leaving them empty, and sets only the query
		/// type, the text-search criteria and the two word-frequency settings. The counts default
		/// to 0 when a test does not need them.
		/// </summary>
		private static QueryExtendedPropertiesDto Query(int queryType, string criteria, int topWordCount = 0, int minWordLength = 0) =>
			new QueryExtendedPropertiesDto
			{
				queryType = queryType, scopeItems = new List<string>(), userProfiles = new List<string>(),
				reachOptionSettings = new ReachOptionSettingsDto { customReachOptons = new List<ReachOptionDto>() },
				textSearchOption = new TextSearchQueryOptionDto { searchCriteria = criteria },
				codingQueryOption = new CodingQueryOptionDto { codingQueryCriteria = new List<CodingQueryCriterionDto>() },
				wordFrequencyOption = new WordFrequencyQueryOptionDto { topWordCount = topWordCount, minWordLength = minWordLength }
			};

		/// <summary>
		/// One row and one column with fixed sizes 40 and 80 and landscape page settings, so a test
		/// varies only the row id, the column id and the header width.
		/// </summary>
		private static FrameworkMatrixLayoutDto Layout(string row, string column, int rowHeaderWidth) =>
			new FrameworkMatrixLayoutDto
			{
				rows = new List<FrameworkMatrixLayoutItemDto> { new FrameworkMatrixLayoutItemDto { guid = row, size = 40 } },
				columns = new List<FrameworkMatrixLayoutItemDto> { new FrameworkMatrixLayoutItemDto { guid = column, size = 80 } },
				rowHeaderWidth = rowHeaderWidth, attributeGuids = new List<string>(),
				pageSettings = new FrameworkMatrixLayoutPageSettingsDto { rawKind = 9, landscape = true }
			};

		/// <summary>
		/// Predicate results arrive untyped, as a list whose rows are string-keyed dictionaries.
		/// These casts throw if the shape differs.
		/// </summary>
		private static List<object> Rows(object results) => (List<object>)results;
		private static string Name(object row) => (string)((Dictionary<string, object>)row)["name"];

		[Fact]
		public async Task MemosAndMemoLinks()
		{
			using (var t = new TestProject())
			{
				string doc = await t.Document("Interview 1", "We met on Monday.");
				var memo = await t.Project.CreateMemoAsync(General("Thoughts", Slayer.NVIVO_SYSTEM_MEMOS_FOLDER_ID),
					new DataSourceDto { buffer = new byte[0], plainText = "Follow up." }, false, NoClassification(), None);
				// The link call takes id DTOs built by Id, while the lookups that follow take
				// plain id strings.
				Assert.Equal(0, (await t.Project.LinkMemoAsync(Id(doc), Id(memo.guid))).ErrorCode);
				Assert.Equal(memo.guid, (await t.Project.FindLinkedMemoAsync(doc)).memoId);
				Assert.Equal(doc, (await t.Project.FindLinkedBusinessObjectAsync(memo.guid)).businessObjectId);
				var link = (await t.Project.GetMemoLinkFolderContentsAsync()).memoLinkFolderContents.Single();
				// The link entry names both ends together with their folders, compared as one
				// tuple.
				Assert.Equal(("Interview 1", "Internals", "Thoughts", "Memos"), (link.fromObjectName, link.fromObjectFolder, link.memoName, link.memoFolder));

				Assert.Equal(0, (await t.Project.UnlinkMemoAsync(Id(doc))).ErrorCode);
				// The first unlink removed the only link, so a second unlink of the same document
				// returns 2.
				Assert.Equal(2, (await t.Project.UnlinkMemoAsync(Id(doc))).ErrorCode);
				Assert.True(string.IsNullOrEmpty((await t.Project.FindLinkedMemoAsync(doc)).memoId));
				Assert.Empty((await t.Project.GetMemoLinkFolderContentsAsync()).memoLinkFolderContents);
			}
		}

		[Fact]
		public async Task ClassificationsAndAttributes()
		{
			using (var t = new TestProject())
			{
				string doc = await t.Document("Interview 1", "text");
				string cls = (await t.Project.CreateClassificationAsync("", Item("Person", Slayer.NVIVO_SYSTEM_SOURCE_CLASSIFICATIONS_FOLDER_ID), false)).classificationId;
				var attribute = await t.Project.CreateAttributeAsync("", new AttributeDto { properties = Item("Gender", cls), bibliographicalId = "",
					attributeValues = new List<AttributeValueDto> { new AttributeValueDto { attributeValue = "Female", description = "" } } }, false);
				// The create result carries no id for the value made with the attribute, so the
				// value is found by its text in the attribute's properties.
				string female = (await t.Project.GetAttributePropertiesAsync(attribute.attributeId)).attributeProperties.attributeValues.Single(v => v.attributeValue == "Female").attributeValueId;
				string male = (await t.Project.CreateAttributeValuesAsync(attribute.attributeId, new List<AttributeValueDto> { new AttributeValueDto { attributeValue = "Male", description = "" } })).attributeValueIds.Single();

				await t.Project.AssignClassificationAsync(cls, new List<string> { doc });
				// Right after assignment, with no value set, the source shows the attribute as
				// Unassigned.
				Assert.Equal("Unassigned", (await t.Project.GetSourcePropertiesAsync(doc)).assignedClassification.attributeValues.Single().attributeValue);
				await t.Project.SetAssignedAttributeValuesAsync(doc, new List<string> { female }, false);
				Assert.Equal("Female", (await t.Project.GetSourcePropertiesAsync(doc)).assignedClassification.attributeValues.Single().attributeValue);
				Assert.True((await t.Project.IsAttributeValueInUseAsync(female)).inUse);

				var layout = (await t.Project.GetClassificationLayoutAsync(cls)).classificationLayout;
				// The layout has one row per classified source and one column per attribute, here
				// one of each.
				Assert.Equal((doc, attribute.attributeId), (layout.rows.Single().guid, layout.columns.Single().guid));
				layout.recordHeaderWidth = 150;
				await t.Project.UpdateClassificationLayoutAsync(cls, layout);
				Assert.Equal(150, (await t.Project.GetClassificationLayoutAsync(cls)).classificationLayout.recordHeaderWidth);

				var exported = await t.Project.ExportClassificationMatrixAsync(new List<string> { cls }, new ExportClassificationMatrixOptionsDto { fileFormat = 1, textEncoding = "UTF-8",
					notApplicableString = "", notAssignedString = "", icuDateTimeFormat = "", textFieldSeparator = "," });
				// The export writes the classification and attribute names as the header, then one
				// line per source, with \n line endings.
				Assert.Equal("Person,Gender\nInterview 1,Female\n", File.ReadAllText(exported.url));
				// The rewritten file changes the existing row to Male and adds a quoted name that
				// contains the separator, so the import has to honour textQuote. The "n/a" cell
				// matches attributeValueFormat_NotApplicable.
				File.WriteAllText(exported.url, "Person,Gender\nInterview 1,Male\n\"Interview 3, pilot\",n/a\n");
				var imported = await t.Project.ImportClassificationMatrixAsync(exported.url, 0, new ImportClassificationMatrixOptionsDto { textEncoding = "UTF-8", textQuote = "\"",
					textFieldSeparator = ",", classificationType = 1, classificationName = "", existingClassificationGUID = cls, guidForSourceOrNodeLocation = "",
					createNewSourceOrNodeIfNotExist = true, attributeValueFormat_Unassigned = "", attributeValueFormat_NotApplicable = "n/a", decimalSymbol = ".", icuDateTimeFormat = "" });
				Assert.Equal(cls, imported.classificationId);
				// The existing row was matched by name and set to the id of the Male value already
				// created, not to a new value.
				Assert.Equal(male, (await t.Project.GetSourcePropertiesAsync(doc)).assignedClassification.attributeValues.Single().attributeValueId);
				string created = (await t.Project.GetFolderContentsAsync(Internals, 0)).folderContents.Single(c => c.theBusinessObject.name == "Interview 3, pilot").theBusinessObject.identifier;
				// createNewSourceOrNodeIfNotExist made the import add the source it could not
				// find, and "n/a" was read as Not Applicable.
				Assert.Equal("Not Applicable", (await t.Project.GetSourcePropertiesAsync(created)).assignedClassification.attributeValues.Single().attributeValue);

				string site = (await t.Project.CreateClassificationAsync("", Item("Site", Slayer.NVIVO_SYSTEM_SOURCE_CLASSIFICATIONS_FOLDER_ID), false)).classificationId;
				string doc2 = await t.Document("Interview 2", "text");
				await t.Project.AssignClassificationAsync(site, new List<string> { doc2 });
				// Merging site into cls moves the sources assigned to site. After the merge,
				// reading site itself returns 1.
				await t.Project.MergeClassificationsAsync(new List<string> { site }, cls, true, true, true, true);
				Assert.Equal(cls, (await t.Project.GetSourcePropertiesAsync(doc2)).assignedClassification.classificationId);
				Assert.Equal(1, (await t.Project.GetClassificationPropertiesAsync(site)).ErrorCode);

				await t.Project.UpdateClassificationPropertiesAsync(cls, new ClassificationPropertiesDto { name = "Participant", description = "People", bibliographicalId = "" });
				Assert.Equal("Participant", (await t.Project.GetClassificationPropertiesAsync(cls)).classificationProperties.name);
				// After unassigning, the source reports an empty or null classification id.
				await t.Project.UnassignClassificationAsync(new List<string> { doc });
				Assert.True(string.IsNullOrEmpty((await t.Project.GetSourcePropertiesAsync(doc)).assignedClassification.classificationId));
			}
		}

		[Fact]
		public async Task Queries()
		{
			using (var t = new TestProject())
			{
				await t.Document("Interview", "The river was cold, so cold. We swam in the river, river fish everywhere.");
				var query = await t.Project.CreateQueryAsync("", new QueryPropertiesDto { generalProperties = Item("River"), extendedProperties = Query(22, "river") }, false);
				Assert.Equal(0, query.ErrorCode);
				string result = (await t.Project.RunQueryAsync(query.queryId)).resultNode;
				// The document contains "river" three times, so the result node holds three
				// references.
				Assert.Equal(3, (await t.Project.GetNodeRelatedCountsAsync(result)).nodeReferenceCount);

				var save = new QuerySaveSettingsDto { saveOption = 1, saveExistingSettings = new QuerySaveExistingSettingsDto { saveExistingSetId = "", saveExistingNodeId = "" },
					saveNewSettings = new QuerySaveNewSettingsDto { saveNewOption = 20, saveNewNodeFolderId = Slayer.NVIVO_SYSTEM_HIERARCHICAL_NODE_FOLDER_ID, saveNewNodeParentNodeId = "",
						saveNewItemName = "River mentions", saveNewItemDescription = "" } };
				// Storing the result under a new name creates a node with the same three
				// references. The name is also kept in the query's save settings.
				var stored = await t.Project.StoreExistingQueryResultAsync(query.queryId, result, save);
				Assert.Equal("River mentions", stored.savedNodeName);
				Assert.Equal(3, (await t.Project.GetNodeRelatedCountsAsync(stored.savedNode)).nodeReferenceCount);
				Assert.Equal("River mentions", (await t.Project.GetQuerySaveSettingsAsync(query.queryId)).querySaveSettings.saveNewSettings.saveNewItemName);
				// Passing the query id where a result node id is expected is refused with 3.
				Assert.Equal(3, (await t.Project.StoreExistingQueryResultAsync(query.queryId, query.queryId, save)).ErrorCode);

				await t.Project.UpdateQueryExtendedPropertiesAsync(query.queryId, Query(22, "cold"));
				Assert.Equal("cold", (await t.Project.GetQueryExtendedPropertiesAsync(query.queryId)).queryExtendedProperties.textSearchOption.searchCriteria);
				// After the criteria change, rerunning finds "cold" twice.
				Assert.Equal(2, (await t.Project.GetNodeRelatedCountsAsync((await t.Project.RunQueryAsync(query.queryId)).resultNode)).nodeReferenceCount);

				// With top count 2 and minimum length 4, the result is "river" (3) and "cold" (2).
				// "the" also occurs twice but is only three letters long, and "swam", "fish" and
				// "everywhere" occur once each.
				var words = (await t.Project.RunAdHocQueryAsync(Query(29, "", 2, 4))).wordFrequencyCounts;
				Assert.Equal(new[] { ("river", 3), ("cold", 2) }, words.Select(w => (w.word, w.wordCount)));
			}
		}

		[Fact]
		public async Task PredicateQueries()
		{
			using (var t = new TestProject())
			{
				foreach (string name in new[] { "B notes", "C notes", "A notes" })
					await t.Document(name, "text");
				var byName = new List<OrderByDto> { new OrderByDto { key = "name", ascending = true } };
				// The documents were created out of order, and an ascending sort on name returns
				// A, B, C.
				var sorted = await t.Project.PredicateQuerySortedAsync(2, new List<string> { "name" }, "", byName);
				Assert.Equal(new[] { "A notes", "B notes", "C notes" }, Rows(sorted.results).Select(Name));
				// The two 1 arguments return just "B notes", the second name in sorted order.
				var page = await t.Project.PredicateQueryRangeSortedAsync(2, new List<string> { "name" }, "", 1, 1, byName);
				Assert.Equal("B notes", Name(Rows(page.results).Single()));

				var solo = await t.Project.PredicateQuerySoloAsync(2, new List<string> { "id", "name" }, "name = 'C notes'");
				// The id read by the solo query is fed into a query under another object type
				// number, and it matches one row.
				var one = await t.Project.PredicateQueryAsync(17, new List<string> { "id" }, "id = '" + solo.result["id"] + "'");
				Assert.Equal("C notes", solo.result["name"]);
				Assert.Single(Rows(one.results));
				// Both the LIKE filter here and type 11 on the next line return 1.
				Assert.Equal(1, (await t.Project.PredicateQueryAsync(2, new List<string> { "name" }, "name LIKE 'A%'")).ErrorCode);
				Assert.Equal(1, (await t.Project.PredicateQueryAsync(11, new List<string> { "name" }, "")).ErrorCode);
			}
		}

		[Fact]
		public async Task FrameworkMatrices()
		{
			using (var t = new TestProject())
			{
				string doc = await t.Document("Interview", "text");
				string node = await t.Node("Trust");
				var matrix = await t.Project.CreateFrameworkMatrixAsync(Item("Summary"), Layout(doc, node, 120), false);
				Assert.Equal("Summary", matrix.frameworkMatrixName);
				var layout = (await t.Project.GetFrameworkMatrixLayoutAsync(matrix.frameworkMatrixId)).frameworkMatrixLayout;
				// Row, column and landscape setting read back as written.
				Assert.Equal((doc, node, true), (layout.rows.Single().guid, layout.columns.Single().guid, layout.pageSettings.landscape));
				// The update swaps row and column and widens the header to 200, replacing the
				// stored layout.
				await t.Project.UpdateFrameworkMatrixLayoutAsync(matrix.frameworkMatrixId, Layout(node, doc, 200));
				layout = (await t.Project.GetFrameworkMatrixLayoutAsync(matrix.frameworkMatrixId)).frameworkMatrixLayout;
				Assert.Equal((node, 200), (layout.rows.Single().guid, layout.rowHeaderWidth));
			}
		}

		[Fact]
		public async Task Shortcuts()
		{
			using (var t = new TestProject())
			{
				string doc = await t.Document("Interview", "I trust them.");
				string node = await t.Node("Trust");
				await t.Project.CodeEntireOnExistingNodesAsync(new List<BusinessObjectIdDto> { Id(node) }, new List<BusinessObjectIdDto> { Id(doc) });
				string folder = (await t.Project.CreateFolderAsync(General("Favourites", Internals), false, None)).guid;
				// One shortcut is created per target, so two ids come back.
				Assert.Equal(2, (await t.Project.CreateShortcutsAsync(new List<string> { doc, node }, folder)).businessObjectIds.Count);
				var contents = (await t.Project.GetShortcutFolderContentsAsync(folder, 0)).folderContents;
				// Both sides are sorted before the comparison, so the order of the folder contents
				// does not matter.
				Assert.Equal(new[] { doc, node }.OrderBy(id => id), contents.Select(c => c.targetObject.identifier).OrderBy(id => id));
				// The node's shortcut counts one source, from the whole-document coding above.
				Assert.Equal(1, contents.Single(c => c.targetObject.identifier == node).sourceCount);
			}
		}

		[Fact]
		public async Task PermissionsPasswordsAndUserProfile()
		{
			using (var t = new TestProject())
			{
				await t.Project.SetUserProfileAsync("Bo Chen", "BC");
				// The profile name and initials set above appear among the project's users.
				Assert.Contains((await t.Project.GetProjectPropertiesAsync()).projectProperties.users, u => u.userName == "Bo Chen" && u.initials == "BC");
				// The user who created the project starts at role level 3.
				Assert.Equal(3, (await t.Project.GetUserRoleLevelAsync()).userRoleLevel);
				await t.Project.SetWritePasswordAsync("owl", "a bird");
				await t.Project.SetReadPasswordAsync("fox", "an animal");
				var specs = await t.Project.GetPasswordSpecificationsAsync();
				Assert.Equal((true, true, "an animal", "a bird"), (specs.hasReadPassword, specs.hasWritePassword, specs.readPasswordHint, specs.writePasswordHint));
				Assert.True((await t.Project.MatchesWritePasswordAsync("owl")).match);
				// Each password matches only its own kind: the read password is not accepted as
				// the write password.
				Assert.False((await t.Project.MatchesWritePasswordAsync("fox")).match);
				Assert.True((await t.Project.MatchesReadPasswordAsync("fox")).match);

				t.Project.Close();
				t.Project = t.Stack.OpenProject(t.FilePath, false, 1, null);
				// Reopened with these arguments, the session is at level 1, where creating a
				// folder is refused with 1.
				Assert.Equal(1, (await t.Project.GetUserRoleLevelAsync()).userRoleLevel);
				Assert.Equal(1, (await t.Project.CreateFolderAsync(General("Round 1", Internals), false, None)).ErrorCode);
				Assert.Equal(1, (await t.Project.ChangeAccessLevelAsync("wrong")).ErrorCode);
				// The write password raises the level to 3, and the same folder creation then
				// succeeds. The read password brings the level back to 1.
				Assert.Equal(3, (await t.Project.ChangeAccessLevelAsync("owl")).updatedAccessLevel);
				Assert.Equal(0, (await t.Project.CreateFolderAsync(General("Round 1", Internals), false, None)).ErrorCode);
				Assert.Equal(1, (await t.Project.ChangeAccessLevelAsync("fox")).updatedAccessLevel);
				// At level 1, changing the write-password hint fails.
				Assert.NotEqual(0, (await t.Project.SetWritePasswordHintAsync("a reader may not")).ErrorCode);
			}
		}

		[Fact]
		public async Task UndoRedoAndSave()
		{
			using (var t = new TestProject())
			{
				// The same project object is used through two of its interfaces.
				IUndoService undo = t.Project;
				ITransactionService transactions = t.Project;
				var folder = await t.Project.CreateFolderAsync(General("Round 1", Internals), false, None);
				Assert.True(folder.Undoable);
				// Undoing the creation removes the folder, so the path lookup returns 2. A second
				// undo of the same revision also returns 2.
				Assert.Equal(0, (await undo.UndoAsync(folder.RevisionId)).ErrorCode);
				Assert.Equal(2, (await t.Project.GetAbsolutePathToObjectAsync(folder.guid)).ErrorCode);
				Assert.Equal(2, (await undo.UndoAsync(folder.RevisionId)).ErrorCode);
				// The old-style redo takes the revision as a string and restores the folder at its
				// former path.
				Assert.Equal(0, (await undo.RedoOldAsync(folder.RevisionId.ToString())).ErrorCode);
				Assert.Equal("Internals\\Round 1", (await t.Project.GetAbsolutePathToObjectAsync(folder.guid)).path);
				var second = await t.Project.CreateFolderAsync(General("Round 2", Internals), false, None);
				var third = await t.Project.CreateFolderAsync(General("Round 3", Internals), false, None);
				// Both revisions are reverted in one call.
				Assert.Equal(0, (await undo.UndoGroupAsync(new List<ulong> { second.RevisionId, third.RevisionId })).ErrorCode);
				Assert.Equal(2, (await t.Project.GetAbsolutePathToObjectAsync(second.guid)).ErrorCode);

				Assert.True((await transactions.AreTransactionsPendingOldAsync()).pendingTransactions);
				// Saving clears the pending flag. A second handle, opened on the file while the
				// first is still open, then sees the redone folder.
				Assert.Equal(0, (await transactions.SaveAsync()).ErrorCode);
				Assert.False((await transactions.AreTransactionsPendingOldAsync()).pendingTransactions);
				using (var reopened = t.Stack.OpenProject(t.FilePath, false, 1, null))
					Assert.Equal("Internals\\Round 1", (await reopened.GetAbsolutePathToObjectAsync(folder.guid)).path);
			}
		}

		[Fact]
		public async Task SubscriptionsAndChangeEvents()
		{
			var events = new List<(string key, string guid, int type, int flags)>();
			// The callback adds to events and the test reads it, and every access on both sides
			// goes through lock(events).
			using (var t = new TestProject((key, guid, type, flags, request, stack) => { lock (events) events.Add((key, guid, type, flags)); }))
			{
				// Polls the list under the lock for up to 5000 ms and reports whether a matching
				// event was seen. Delivery is not awaited together with the call that causes it.
				Func<Func<(string key, string guid, int type, int flags), bool>, bool> arrives = match => SpinWait.SpinUntil(() => { lock (events) return events.Any(match); }, 5000);

				string doc = await t.Document("Interview", "text");
				var onDoc = await t.Project.SubscribeToObjectAsync(doc, 4);
				// The flags are 1 OR 8. The events below carry 1 when a node is created and 8 when
				// that creation is undone.
				var onNodes = await t.Project.SubscribeToObjectTypeAsync(16, 1 | 8);
				await t.Project.UpdateGeneralPropertiesAsync(Id(doc), false, new Dictionary<string, object> { { "name", "Interview 1" } });
				// The rename arrives with the document subscription's key, the document id, type 2
				// and flag 4.
				Assert.True(arrives(e => e == (onDoc.subscriptionKey, doc, 2, 4)));
				string node = await t.Node("Trust");
				Assert.True(arrives(e => e == (onNodes.subscriptionKey, node, 16, 1)));

				Assert.Equal(0, (await t.Project.UnsubscribeFromSubscriptionsAsync(new List<ulong> { onDoc.subscriptionID })).ErrorCode);
				// The batch call already removed this subscription, so removing it again returns
				// 1.
				Assert.Equal(1, (await t.Project.UnsubscribeAsync(onDoc.subscriptionID)).ErrorCode);
				await t.Project.UpdateGeneralPropertiesAsync(Id(doc), false, new Dictionary<string, object> { { "name", "Interview 2" } });
				var after = await t.Project.CreateNodeAsync(NodeInfo("Care"), false, NoClassification(), new List<BusinessObjectIdDto>(), None);
				// Waiting for the new node's event gives the second rename time to be delivered
				// before the count below. That count must still show only the first rename for the
				// removed subscription.
				Assert.True(arrives(e => e.guid == after.guid));
				lock (events)
					Assert.Single(events, e => e.key == onDoc.subscriptionKey);
				// Undoing the node creation notifies the type subscription with flag 8.
				await t.Project.UndoAsync(after.RevisionId);
				Assert.True(arrives(e => e == (onNodes.subscriptionKey, after.guid, 16, 8)));
			}
		}

		[Fact]
		public async Task Logging()
		{
			using (var t = new TestProject())
			{
				// A fresh name in the temp folder. The file is deleted once its text has been
				// read.
				string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
				Assert.Equal(0, (await t.Project.SetLogFileAsync(log)).ErrorCode);
				await t.Project.SetLogLevelAsync(0);
				// At level 0 this call is logged. At level 3 the next successful call is not,
				// while the failing lookup is still logged with its code 2.
				var logged = await t.Project.GetProjectTitleAsync();
				await t.Project.SetLogLevelAsync(3);
				var quiet = await t.Project.GetProjectTitleAsync();
				var failed = await t.Project.GetSourceAsync(Guid.NewGuid().ToString());
				string text = File.ReadAllText(log);
				File.Delete(log);
				Assert.Contains("request " + logged.RequestId + " error 0", text);
				// The trailing space stops this check from matching a longer request id that
				// starts with the same digits.
				Assert.DoesNotContain("request " + quiet.RequestId + " ", text);
				Assert.Contains("request " + failed.RequestId + " error 2", text);
				// Level 9 is refused with a nonzero code.
				Assert.NotEqual(0, (await t.Project.SetLogLevelAsync(9)).ErrorCode);
			}
		}

		[Fact]
		public async Task ExportSources()
		{
			using (var t = new TestProject())
			{
				string doc = await t.Document("Interview", "Fish & <chips>");
				// Exactly these two formats, in this order.
				Assert.Equal(new[] { "text/plain", "text/html" }, (await t.Project.GetSupportedExportFormatsForSourceAsync(doc)).mimeTypes);
				Assert.Equal("Fish & <chips>", File.ReadAllText((await t.Project.ExportAsync(doc, "text/plain", None)).url));
				// The HTML export escapes &, < and > in the document text.
				Assert.Contains("Fish &amp; &lt;chips&gt;", File.ReadAllText((await t.Project.ExportAsync(doc, "text/html", None)).url));
				// An unsupported MIME type returns 5, and passing a folder id instead of a source
				// returns 6.
				Assert.Equal(5, (await t.Project.ExportAsync(doc, "video/mp4", None)).ErrorCode);
				Assert.Equal(6, (await t.Project.ExportAsync(Internals, "text/plain", None)).ErrorCode);
			}
		}

		[Fact]
		public async Task DocumentConversion()
		{
			using (var t = new TestProject())
			{
				// The call hands out a file path for the caller to fill before the conversion
				// runs.
				string source = (await t.Project.StartDocumentConversionAsync()).url;
				File.WriteAllText(source, "<html><body><p>Hello</p><p>World</p></body></html>");
				var converted = await t.Project.PerformDocumentConversionAsync(source, "text/html", None);
				// Each paragraph becomes its own line of plain text. Trim drops the surrounding
				// whitespace.
				Assert.Equal("Hello\nWorld", File.ReadAllText(converted.plaintext_url).Trim());
				Assert.Contains("<p>World", File.ReadAllText(converted.document_url));
				Assert.NotEqual(0, (await t.Project.PerformDocumentConversionAsync(source, "image/png", None)).ErrorCode);
				Assert.Equal(0, (await t.Project.EndDocumentConversionAsync(source, converted.document_url, converted.plaintext_url)).ErrorCode);
				// Ending the conversion deletes the input file and both output files.
				Assert.False(File.Exists(source) || File.Exists(converted.document_url) || File.Exists(converted.plaintext_url));
			}
		}

		[Fact]
		public async Task Diagnostics()
		{
			using (var t = new TestProject())
			using (var cancel = new CancellationTokenSource())
			{
				ITestService test = t.Project;
				// Each value, including the byte array and the mixed list, must come back equal
				// after the round trip.
				foreach (object value in new object[] { 42, "héllo", 2.5, true, new byte[] { 1, 2, 3 }, new List<object> { 7L, "a" } })
					Assert.Equal(value, (await test.TestGenericAsync(value)).sameValue);
				var dictionary = new Dictionary<string, object> { { "name", "Ann" }, { "age", 40 }, { "inner", new Dictionary<string, object> { { "x", 1.5 } } } };
				Assert.Equal(dictionary, (await test.TestDictionaryAsync(dictionary)).sameDictionary);

				string doc = await t.Document("Say \"hi\"", "text");
				// The DOT output quotes the id and escapes each quote in the name as \" inside the
				// label.
				Assert.Contains("\"" + doc + "\" [label=\"Say \\\"hi\\\"\"]", (await test.GetCurrentStructureAsDotFileAsync()).dot);

				var valid = new List<string> { "a" };
				// Valid arguments give 0. A first argument of 101 gives 100, a name containing a
				// slash gives 102, and an empty list gives 105.
				Assert.Equal(0, (await test.ArgumentValidationsAsync(5, "name", "short", "", valid, 2, 3u)).ErrorCode);
				Assert.Equal(100, (await test.ArgumentValidationsAsync(101, "name", "short", "", valid, 2, 3u)).ErrorCode);
				Assert.Equal(102, (await test.ArgumentValidationsAsync(5, "a/b", "short", "", valid, 2, 3u)).ErrorCode);
				Assert.Equal(105, (await test.ArgumentValidationsAsync(5, "name", "short", "", new List<string>(), 2, 3u)).ErrorCode);

				var watch = Stopwatch.StartNew();
				// Cancelling after 300 ms must end the long call with Cancelled set, in well under
				// 4 seconds. A result is returned here rather than an exception.
				cancel.CancelAfter(300);
				var longCall = await test.LongRunningCallAsync(cancel.Token, null);
				Assert.True(longCall.Cancelled);
				Assert.True(watch.ElapsedMilliseconds < 4000);
			}
		}
	}
}
