/*
 * Appends removed index entries to the backup file as count-prefixed batches and reads them back.
 * Each BackUpRemovedTerm call writes one Int32 count followed by that many PrimaryEntryEntity
 * records. ReadBackupEntries loops to the end of the stream and rebuilds each batch as its own
 * array, so the two methods must keep this layout in step.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace PharmacyTermDictionary.Controllers
{
    class BackupTermController
    {
        /// <summary>
        /// Copies the array into an ArrayList so that both overloads share one writing path.
        /// </summary>
        public static bool BackUpRemovedTerm(PrimaryEntryEntity[] entries)
        {
            ArrayList al = new ArrayList();
            al.AddRange(entries);
            return BackUpRemovedTerm(al);
        }
        public static bool BackUpRemovedTerm(ArrayList alEntries)
        {
            bool result = true;
            // Opening with AddToEnd keeps batches from earlier calls, and each call adds one more
            // batch after them.
            FileStream fs = FileOperation.OpenFile(Setting.BackupFile, (int)OpenFileIndex.AddToEnd);
            if (fs != null)
            {
                BinaryWriter bw = new BinaryWriter(fs);
                try
                {
                    int length = alEntries.Count;
                    // ReadBackupEntries reads this Int32 first to know how many records follow in
                    // this batch.
                    bw.Write(length); //chiều dài của chuỗi xóa
                    int i = 0;
                    for (; i < alEntries.Count; i++)
                        ((PrimaryEntryEntity)alEntries[i]).WriteFile(bw);
                }
                catch
                {
                    // Any write failure returns false. This includes an element that is not a
                    // PrimaryEntryEntity, which fails the cast. Records written before the failure
                    // stay in the file.
                    result = false;
                }
                finally
                {
                    bw.Close();
                }
            }
            else result = false;
            return result;
        }

        public static ArrayList ReadBackupEntries()
        {
            ArrayList alResult = new ArrayList();
            BinaryReader br = FileOperation.OpenToRead(Setting.BackupFile);
            if (br != null)
            {
                try
                {
                    // Example: two backups of 3 and 1 entries give [3][e][e][e][1][e], which reads
                    // back as two arrays of lengths 3 and 1.
                    while (br.BaseStream.Position < br.BaseStream.Length)
                    {
                        int arrEntriesLen = br.ReadInt32();
                        PrimaryEntryEntity[] arrEntries = new PrimaryEntryEntity[arrEntriesLen];
                        for (int i = 0; i < arrEntriesLen; i++)
                        {
                            arrEntries[i] = new PrimaryEntryEntity();
                            // If a read throws partway through, the loop ends and the batches
                            // completed so far are still returned.
                            arrEntries[i].ReadFile(br);
                        }
                        alResult.Add(arrEntries);
                    }
                }
                catch
                {

                }
                finally
                {
                    br.Close();
                }
            }
            // The result is an empty list when the backup file could not be opened.
            return alResult;
        }

        public static bool Restore(PrimaryEntryEntity[] entries, ref DictController dict)
        {
            bool result = true;

            return result;
        }
    }
}
