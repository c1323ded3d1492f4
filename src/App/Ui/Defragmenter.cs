/*
 * Runs queued analyze, defragment or optimize jobs one drive at a time on a background worker.
 * Each job goes to native udefrag calls, and the progress, statistics and cluster map they report
 * are copied into shared static state for the UI. Callers fill Disks, call Initialize, enqueue
 * DriveJob values and then call Start. StartNextJob takes the oldest job, sets the command letter
 * and Status, and launches the worker, whose DoWork sends the command with UpdateMap as the
 * statistics callback. On completion the next job starts, and the Progressed, DiskDone and
 * Finished events tell listeners what changed.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Defragmenter;
using d = Defragmenter.Extern;
 
namespace App.Ui
{
    /// <summary>
    /// Per-drive figures the UI reads. They are kept as struct elements of Disks, so writes through
    /// Disks[i].Field change the stored element in place.
    /// </summary>
    struct DiskInfo 
    {
        public string Status;
        /// <summary>
        /// Filled by UpdateMap with one map character code per cell, so it must hold at least
        /// MapSize entries.
        /// </summary>
        public int[] ClusterMap;
        public int CompressedCount;
        public int DirectoryCount;
        public int FileCount;
        public int FragmentedCount;
        public string MftSize;        
    };

    enum OperationKind { Analyze, Defragment, Optimize }

    delegate void EventCallback();
    delegate void NoArgCallback();
    delegate void DiskDoneCallback(int disk);

    /// <summary>
    /// One queued request: the operation, the drive letter passed to the native command, and Index,
    /// the slot in Disks that receives its results.
    /// </summary>
    struct DriveJob
    {
        internal OperationKind Action;
        internal char Drive;
        internal int Index;

        internal DriveJob(OperationKind action, char drive, int index)
        {
            Action = action;
            Drive = drive;
            Index = index;
        }
    }

    static class DefragEngine
    {             
        /// <summary>
        /// When true, UpdateMap skips fetching and copying the cluster map but still updates
        /// progress and counters.
        /// </summary>
        internal static bool SkipMap;
        /// <summary>
        /// First-in first-out queue; StartNextJob always removes the element at position 0.
        /// </summary>
        private static List<DriveJob> jobs;
        internal static int CurrentDisk;

        public static event EventCallback Progressed;

        public static event NoArgCallback Finished;

        public static event DiskDoneCallback DiskDone;

        internal static DiskInfo[] Disks;
        private static System.ComponentModel.BackgroundWorker worker;
        internal static int MapSize;
        /// <summary>
        /// Return code of the latest native call. ShowError treats negative values as errors, so
        /// each call is followed by ShowError before the next call overwrites it.
        /// </summary>
        private static int result;
        internal static string Status;
        internal static string IdleText;
        private static char command;
        private static char driveLetter;
        internal static double Progress;
        private static char[] mapChars;
        /// <summary>
        /// Held in a static field so the delegate handed to native code stays reachable for the
        /// life of the class.
        /// </summary>
        private static d.STATUPDATEPROC statCallback;

        static DefragEngine()
        {
            jobs = new List<DriveJob>();
            SkipMap = false;
            statCallback = new d.STATUPDATEPROC(UpdateMap);
            worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(OnDoWork);
            worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(OnProgressChanged);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
            Status = d.DecodeString(2135556642, 4);
            IdleText = d.DecodeString(2135556655, 0);
        }

        /// <summary>
        /// Must run before any job starts, because MapSize fixes the buffer length and map loop
        /// count in UpdateMap.
        /// </summary>
        internal static void Initialize(int mapSize)
        {
            MapSize = mapSize;
            result = d.udefrag_init(MapSize);
            ShowError(d.DecodeString(2135556655, 7));
         }

        internal static void Enqueue(DriveJob job)
        {
            jobs.Add(job);
        }

        internal static void ClearJobs()
        {
            jobs.Clear();
        }

        internal static void Start()
        {
            StartNextJob();
        }

        /// <summary>
        /// Clearing the queue first means the completion handler finds no next job and raises
        /// Finished instead of starting another drive.
        /// </summary>
        internal static void Stop()
        {
            ClearJobs();
            result = d.udefrag_stop();
            ShowError(d.DecodeString(2135556545, 0));
            worker.CancelAsync();
        }

        private static bool StartNextJob()
        {
            DriveJob job;

            if (jobs.Count == 0)
                return false;

            // Jobs run in enqueue order. CurrentDisk is set before the worker starts because
            // UpdateMap and the completion handler index Disks with it.
            job = jobs[0];
            CurrentDisk = job.Index;
            jobs.RemoveAt(0);

            switch (job.Action)
            {
                case OperationKind.Analyze:
                    command = 'a';
                    Status = FrmAbout.ConcatThree(d.DecodeString(2135556564, 6), job.Drive, d.DecodeString(2135556591, 0), 32, 115);
                    break;
                case OperationKind.Defragment:
                    command = 'd';
                    Status = FrmAbout.ConcatThree(d.DecodeString(2135556589, 6), job.Drive, d.DecodeString(2135556589, 2), 397, 478);
                    break;
                case OperationKind.Optimize:
                    command = 'o';
                    Status = FrmAbout.ConcatThree(d.DecodeString(2135556481, 1), job.Drive, d.DecodeString(2135556586, 5), 995, 944);
                    break;
                default:
                    break;
            }

            driveLetter = job.Drive;
            // RunWorkerAsync throws if the worker is still busy, so Start must not be called while
            // a job is running.
            worker.RunWorkerAsync();
            return true;
        }

        private static void OnDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Blocks the worker thread until the native command returns; statCallback gives the
            // native side UpdateMap for reporting during the run.
            result = d.udefrag_send_cmd(command, driveLetter, statCallback);
            ShowError(FrmAbout.ConcatThree(d.DecodeString(2135556508, 0), command, d.DecodeString(2135556517, 5), 848, 771));
        }

        private static void OnRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Marks the finished drive idle and sets Progress to 100, a value UpdateMap never
            // reports.
            Disks[CurrentDisk].Status = IdleText;
            Progress = 100;
            if (!StartNextJob())
            {
                Status = d.DecodeString(2135556645, 3);
                Finished();
            }
            else
            {
                Progress = 0;
                // StartNextJob has already moved CurrentDisk to the next job's slot, so DiskDone
                // receives the index of the drive just started.
                DiskDone(CurrentDisk);
            }
        }

        private static void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Progressed();
        }

        // update cluster map
        private static int UpdateMap(ref d.STATISTIC pstat)
        {
            d.STATISTIC st=new d.STATISTIC();
            int i;
            double f; 
            byte fs;

            mapChars = new char[MapSize];
            // A new unmanaged buffer of MapSize bytes is made on every callback and released by
            // FreeHGlobal at the end.
            IntPtr array = d.ErrCodes.AllocateHGlobal(MapSize, 782, 841); 
            f = 0;
    
            result = d.udefrag_get_progress(ref st, ref f);
            ShowError(d.DecodeString(2135556534, 1));

            // Capped so a running job shows at most 99; for example, 99.6 becomes 99, and only the
            // completion handler sets 100.
            if (f >= 99){
                f = 99;
            }

            Progress = f;

            fs = (byte)st.udefrag_status;

            // A nonzero status byte is shown as its character ahead of the percentage, while zero
            // uses the other prefix.
            if (fs > 0){
                Disks[CurrentDisk].Status = (char)fs + d.DecodeString(2135556425, 4) + Progress .ToString(d.DecodeString(2135556426, 2))+ d.DecodeString(2135556434,1);
            }
            else { 
                Disks[CurrentDisk].Status = (d.DecodeString(2135556439, 8) + Progress .ToString(d.DecodeString(2135556425, 1)) + d.DecodeString(2135556436, 7));
            }
            if (!SkipMap)
            {
                result = d.udefrag_get_map(array, MapSize);
                ShowError(d.DecodeString(2135556453, 0));
            
                string str=d.ReadAnsiString(array, MapSize, 901, 975);
                mapChars= d.ErrCodes.StringToChars(str, 405, 440);

                // Each map character is stored as its numeric code in the int array.
                for (i = 0; i < MapSize; i++)
                {
                    Disks[CurrentDisk].ClusterMap[i] = mapChars[i];
                }
            }

            // update up statistic
            Disks[CurrentDisk].FileCount = (int)st.filecounter;
            Disks[CurrentDisk].CompressedCount = (int)st.compressedcounter;
            Disks[CurrentDisk].FragmentedCount = (int)st.fragmented;
            Disks[CurrentDisk].DirectoryCount = (int)st.dircounter;
            
            Disks[CurrentDisk].MftSize = FormatSize((ulong)st.mft_size);
            // Raises ProgressChanged, whose handler fires Progressed for listeners.
            worker.ReportProgress((int)f);        
            System.Runtime.InteropServices.Marshal.FreeHGlobal(array);
            return 0;        
        }

        /// <summary>
        /// Does nothing unless result is negative. Otherwise it shows the native error text joined
        /// with the caller's context text, calls udefrag_unload and shows one more message box.
        /// </summary>
        internal static void ShowError(string text)
        {
            if (result < 0)
            {
                IntPtr error = d.udefrag_get_error(result);
                string s = d.ErrCodes.PtrToAnsiString(error, 413, 425);
                d.ShowMessage(ComponentContainer.ConcatStrings(d.DecodeString(2135556464, 4), s, d.DecodeString(2135556470, 8), text, 272, 343), 577, 530);
                d.udefrag_unload();
                System.Windows.Forms.MessageBox.Show(d.DecodeString(2135556357, 0));
            }
        }    

        // get drive size string
          internal static string FormatSize(ulong size)
        {
            float num;

            // Divides by 1024 per step and picks the first step below 1024. For example, 1536
            // becomes 1.5 with the second suffix. A value still at or above 1024 after four
            // divisions returns null.
            if (size < 1024)
            {
                return size.ToString() + d.DecodeString(2135556395, 4);
            }

            num = (float)size / 1024;
            if (num < 1024)
            {
                return d.ErrCodes.JoinStrings(num.ToString(d.DecodeString(2135556429, 5)), d.DecodeString(2135556393, 3), 719, 641);
            }

            num /= 1024;
            if (num < 1024)
            {
                return d.ErrCodes.JoinStrings(num.ToString(d.DecodeString(2135556430, 6)), d.DecodeString(2135556407, 7), 873, 807);
            }

            num /= 1024;
            if (num < 1024)
            {
                return d.ErrCodes.JoinStrings(num.ToString(d.DecodeString(2135556425, 1)), d.DecodeString(2135556408, 6), 657, 735);
            }

            num /= 1024;
            if (num < 1024)
            {
                return num.ToString(d.DecodeString(2135556425, 1)) + d.DecodeString(2135556292, 0);
            }

            return null;
        }
    }
}
