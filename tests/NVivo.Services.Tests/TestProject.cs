using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xunit;
using ZENMEREX.NVivo.Services;

namespace NVivo.Services.Tests
{
	/// <summary>
	/// A new project file, opened through StackServices; deleted afterwards.
	/// </summary>
	internal sealed class TestProject : IDisposable
	{
		/// <summary>
		/// Default folder id for Document, so test documents land in that folder unless a caller
		/// passes another id.
		/// </summary>
		public const string Internals = Slayer.NVIVO_SYSTEM_INTERNALS_FOLDER_ID;
		/// <summary>
		/// One empty dictionary shared by every instance and passed as the final argument of each
		/// create call; adding entries to it would affect all later calls.
		/// </summary>
		public static readonly Dictionary<string, object> None = new Dictionary<string, object>();

		public readonly StackServices Stack = new StackServices();
		/// <summary>
		/// A fresh GUID per instance gives each test its own file in the temp folder, so tests
		/// never share a project.
		/// </summary>
		public readonly string FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".nvpx");
		public ISlayerProject Project;

		public TestProject(SubscriptionCallback subscriber = null)
		{
			// The create call must return 0 before the project is opened; otherwise the test fails
			// here.
			Assert.Equal(0, Stack.CreateProject(FilePath, "Study", "Interviews", "Ann Lee", "AL", true, 1 << 20, None));
			Project = Stack.OpenProject(FilePath, false, 1, subscriber);
		}

		public static GeneralPropertiesDto General(string name, string ownerId) =>
			new GeneralPropertiesDto { name = name, description = "", ownerId = new BusinessObjectIdDto { guid = ownerId } };

		public static ClassificationAttributeValuesDto NoClassification() =>
			new ClassificationAttributeValuesDto { classificationId = new BusinessObjectIdDto { guid = "" }, attributeValueIds = new List<BusinessObjectIdDto>() };

		public static ItemGeneralPropertiesDto Item(string name, string ownerId = "") =>
			new ItemGeneralPropertiesDto { name = name, description = "", ownerId = ownerId };

		public static NodeDto NodeInfo(string name) => new NodeDto { generalProperties = Item(name), parentId = "" };

		public static BusinessObjectIdDto Id(string guid) => new BusinessObjectIdDto { guid = guid };

		public async Task<string> Document(string name, string text, string folderId = Internals)
		{
			// The content goes in through plainText with an empty buffer.
			var data = new DataSourceDto { type = 0, buffer = new byte[0], plainText = text };
			var result = await Project.CreateDocumentAsync(General(name, folderId), data, false, NoClassification(), None);
			// A non-zero ErrorCode fails the test, so callers only ever receive a guid from a
			// successful create.
			Assert.Equal(0, result.ErrorCode);
			return result.guid;
		}

		public async Task<string> Node(string name)
		{
			var result = await Project.CreateNodeAsync(NodeInfo(name), false, NoClassification(), new List<BusinessObjectIdDto>(), None);
			Assert.Equal(0, result.ErrorCode);
			return result.guid;
		}

		public void Dispose()
		{
			// The project and the stack are disposed before the file is deleted.
			Project.Dispose();
			Stack.Dispose();
			File.Delete(FilePath);
		}
	}
}
