using System;
using System.IO;
using Cyvovo.Novapoint.Core.Server.UI;
using QuadriBIMClientAPI.Model;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The model server client: a transaction with the server leaves a file beside the model while it runs, so
    /// that an interrupted share can be recovered at the next start.
    /// </summary>
    public class ModelServerClientTests
    {
        [Fact]
        public void TransactionFileIsReadBackAsWrittenAndDeletedWithTheModelsTrsFile()
        {
            string model = Path.Combine(Path.GetTempPath(), "TransactionTest" + Guid.NewGuid().ToString("N") + ".qmm");
            string trs = Path.ChangeExtension(model, "trs");
            File.WriteAllText(trs, "");

            new TransactionMetaData(model, ServerOperationEnum.Share, 12, 300, 7)
                .CreateTransactionFile(TransactionMetaData.TransactionStageEnum.LocalSaveCompleted);
            var read = new TransactionMetaData(model);
            read.ReadTransactionFile();

            Assert.Equal(ServerOperationEnum.Share, read.ServerOperationType);
            Assert.Equal(12, read.TransactionTaskId);
            Assert.Equal(300, read.TransactionTimeout);
            Assert.Equal(7, read.TransactionId);
            Assert.Equal(TransactionMetaData.TransactionStageEnum.LocalSaveCompleted, read.TransactionStage);

            read.DeleteTransactionFiles();
            Assert.False(File.Exists(Path.ChangeExtension(model, "InTransaction")));
            Assert.False(File.Exists(trs));
            Assert.Equal(TransactionMetaData.TransactionStageEnum.None, read.TransactionStage);
        }
    }
}
