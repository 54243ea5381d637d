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
		public readonly StackServices Stack = new StackServices();
		public readonly string FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".nvpx");
		public ISlayerProject Project;

		public TestProject()
		{
			Assert.Equal(0, Stack.CreateProject(FilePath, "Study", "Interviews", "Ann Lee", "AL", true, 1 << 20, new Dictionary<string, object>()));
			Project = Stack.OpenProject(FilePath, false, 1, null);
		}

		public static GeneralPropertiesDto General(string name, string ownerId) =>
			new GeneralPropertiesDto { name = name, description = "", ownerId = new BusinessObjectIdDto { guid = ownerId } };

		public static ClassificationAttributeValuesDto NoClassification() =>
			new ClassificationAttributeValuesDto { classificationId = new BusinessObjectIdDto { guid = "" }, attributeValueIds = new List<BusinessObjectIdDto>() };

		public static NodeDto NodeInfo(string name) =>
			new NodeDto { generalProperties = new ItemGeneralPropertiesDto { name = name, description = "", ownerId = "" }, parentId = "" };

		public async Task<string> Document(string name, string text, string folderId = Slayer.NVIVO_SYSTEM_INTERNALS_FOLDER_ID)
		{
			var data = new DataSourceDto { type = 0, buffer = new byte[0], plainText = text };
			var result = await Project.CreateDocumentAsync(General(name, folderId), data, false, NoClassification(), new Dictionary<string, object>());
			Assert.Equal(0, result.ErrorCode);
			return result.guid;
		}

		public async Task<string> Node(string name)
		{
			var result = await Project.CreateNodeAsync(NodeInfo(name), false, NoClassification(), new List<BusinessObjectIdDto>(), new Dictionary<string, object>());
			Assert.Equal(0, result.ErrorCode);
			return result.guid;
		}

		public static BusinessObjectIdDto Id(string guid) => new BusinessObjectIdDto { guid = guid };

		public void Dispose()
		{
			Project.Dispose();
			Stack.Dispose();
			File.Delete(FilePath);
		}
	}
}
