using System;
using System.ComponentModel;
using System.IO;

namespace Norrano.ComputerSystemHardware.Storage.FileSystem
{
    /// <summary>
    /// Optimizes a volume by TRIM: it fills 1 GB of free space with a dummy file and deletes it
    /// again, so that the drive learns those blocks are free. Its argument is a DummyFileConfig, or
    /// null for a drive without a volume; it reports progress in percent and can be cancelled.
    /// </summary>
    public class OptimizationBackgroundWorker : BackgroundWorker
    {
        private const long VAL_DUMMY_FILE_SIZE = 1L << 30;
        private const int VAL_CHUNK_SIZE = 4 << 20;
        private const string STR_DUMMY_FILE_NAME = "NorranoOptimization.tmp";

        public OptimizationBackgroundWorker()
        {
            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            DummyFileConfig config = e.Argument as DummyFileConfig;
            string dummyFilePath = string.Empty;
            byte[] chunk = new byte[VAL_CHUNK_SIZE];

            if (config == null)
                throw new InvalidOperationException("The drive has no volume to optimize.");

            if (new DriveInfo(Path.GetPathRoot(Path.GetFullPath(config.RootPath))).AvailableFreeSpace <= VAL_DUMMY_FILE_SIZE)
                throw new InvalidOperationException("The optimization needs more than 1 GB of free space.");

            dummyFilePath = Path.Combine(config.RootPath, STR_DUMMY_FILE_NAME);
            try
            {
                using (FileStream dummyFile = new FileStream(dummyFilePath, FileMode.Create, FileAccess.Write))
                {
                    for (long written = 0; written < VAL_DUMMY_FILE_SIZE; written += VAL_CHUNK_SIZE)
                    {
                        if (this.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        dummyFile.Write(chunk, 0, VAL_CHUNK_SIZE);
                        this.ReportProgress((int)((written + VAL_CHUNK_SIZE) * 100 / VAL_DUMMY_FILE_SIZE));
                    }
                }
            }
            finally
            {
                File.Delete(dummyFilePath);
            }
        }
    }
}
