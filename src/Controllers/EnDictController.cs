using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using PharmacyTermDictionary.Boundaries;
using System.Drawing;
using System.Globalization;
namespace PharmacyTermDictionary.Controllers
{
	class EnDictController : DictController
	{
		#region construtor
		public EnDictController()
		{
			InitialHashIndices();
			IndexDirectory = Setting.IndexDir + "/" + Setting.EnIndex + "/";
			IndexFileName = Setting.EnglishIndexFileName;
		}
		#endregion

		#region Override methods
		/// <summary>
		/// build each term without its root form
		/// </summary>
		/// <param name="Controls">all controls, which each one contain an info of a term</param>
		/// <param name="index">index of first term on terms list, which need to be built</param>
		/// <param name="term"></param>
		/// <returns></returns>
		public override TermEntity BuildTerm(Control.ControlCollection  Controls, int index, string term)
		{
			TermEntity t;
			try
			{
				ContentItemUC contentUC;
				/*keys*/
				string[] keys = new string[2];
				contentUC = (ContentItemUC)Controls[index];
				keys[Setting.ENGLISH_INDEX] = term.Trim();
				keys[Setting.VIETNAMESE_INDEX] =contentUC.GetText().Trim();
				
				/*definition*/
				contentUC = (ContentItemUC)Controls[index + 1];
				DefineEntity d = new DefineEntity(contentUC);

				/*image*/
				contentUC = (ContentItemUC)Controls[index+2];
				string strImage;
				Bitmap image = null;
				if(contentUC.GetType()==typeof(UploadImage) &&((UploadImage)contentUC).ImageType!="")
				{
					// hex word
					strImage = MyConvertAndSearchAlgLibrary.GetHexHashStringFromWord(keys[Setting.ENGLISH_INDEX]);
					// part
					int iPart = index/Setting.TermPart;

					strImage = strImage + "_"+ iPart.ToString() + ((UploadImage)contentUC).ImageType;
					image = ((UploadImage)contentUC).DisplayImage;
				}
				else
				{
					image= null;
					strImage="";
				}

				/*suplementary information*/
				contentUC = (ContentItemUC)Controls[index +3];
				DefineEntity supInfo = new DefineEntity(contentUC);

				contentUC = (ContentItemUC)Controls[index + 4];
			
				/*part name*/
				string[] partName = new string[1];
				partName[0]=contentUC.GetText();
				t = new TermEntity(keys, d, strImage, supInfo, partName);
				// The bitmap is attached only when a file name was built, so a term never carries
				// an image without a name.
				if(strImage!="")t.DisplayImage = image;
			}
			catch
			{
				t = null;
			}
			return t;
		}

		/// <summary>
		/// insert primary index into current primary index
		/// </summary>
		/// <param name="alNewPrimIndex"></param>
		/// <returns></returns>
		public override bool InsertNewIndex(ArrayList alNewPrimIndex)
		{
			bool result = false;
		
			/*local*/
			ArrayList alPrimaryIndex = this.ReadAllPrimaryIndex();
		
			/*major*/
			if (alPrimaryIndex!=null && alNewPrimIndex!=null && alNewPrimIndex.Count>0)
			{
				try
				{
					int pos;
					string prevKey = "";
					// Only even positions of the list are read as primary entries; odd positions
					// are skipped.
					for(int i=0; i<alNewPrimIndex.Count; i += 2)
					{
						PrimaryEntryEntity primEntry = (PrimaryEntryEntity) alNewPrimIndex[i];
						if (primEntry.Key!=null && primEntry.Key!="")
						{
							// The first entry of a key deletes the old entries of that key;
							// following entries with the same key only look up a position, so they
							// do not delete the ones just inserted.
							if (prevKey != primEntry.Key)
							{
								pos = this.DeleteOldElements(ref alPrimaryIndex, primEntry.Key);
								prevKey = primEntry.Key;
							}
							else
								pos = this.FindPosToInsert(alPrimaryIndex, primEntry.Key);

							if (pos != -1)
							{
								alPrimaryIndex.Insert(pos, primEntry);
							}
						}	
					}
				
					/*write*/
					result = WritePrimaryIndex(ref alPrimaryIndex);

					/*re-build pri index and spare index*/
					result &= Rebuild(alPrimaryIndex);

					/*write files (key deleted, key sp element)*/
					result &= WriteFiles();
				}
				catch
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// insert primary index into current primary index
		/// </summary>
		/// <param name="PrimaryEntries"></param>
		/// <returns></returns>
		public override bool InsertPrimaryEntries(ArrayList PrimaryEntries)
		{
			bool result = true;

			// find the min insert pos
			if (PrimaryEntries!=null && PrimaryEntries.Count > 0)
			{
				try
				{
					long MinPosToInsert = long.MaxValue;
					long pos;
					bool exactly = false;
					// Takes the lowest insert position of all new keys so only the tail of the
					// index from there on is read and rewritten.
					for(int i=0; i < PrimaryEntries.Count; i +=2)
					{
						PrimaryEntryEntity PriEntity = (PrimaryEntryEntity)PrimaryEntries[i];
						pos = _aHashIndex[0].FindPosToInsert(PriEntity.Key, out exactly);
						if(pos < MinPosToInsert) 
							MinPosToInsert = pos;
					}

					// read all primary index from min insert pos
					ArrayList OrgIndices;
					if(MinPosToInsert < long.MaxValue) 
						OrgIndices = this.ReadPrimaryIndex(MinPosToInsert, long.MaxValue);
					else 
						OrgIndices = new ArrayList();
				
					// delete old entries from the original primary index
					 for(int i=0; i < PrimaryEntries.Count; i += 2)
					 {
						Remove(ref OrgIndices, (PrimaryEntryEntity)PrimaryEntries[i]);
					 }

					// add new entries into the original primary index
					for(int i=0; i < PrimaryEntries.Count; i += 2)
					{
						PrimaryEntryEntity PriEntity = (PrimaryEntryEntity)PrimaryEntries[i];
						int OrgPosToInsert = this.FindPosToInsert(OrgIndices, PriEntity.Key);
						if (OrgPosToInsert != -1)
						{
							OrgIndices.Insert(OrgPosToInsert, PriEntity);
						}
					}
		
					// update the primary index

					WritePrimaryIndex_UpdateSparseIndex(ref OrgIndices, MinPosToInsert);
				}
				catch
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// read primary index 
		/// </summary>
		/// <returns></returns>
		public override string[] ReadPrimaryIndex()
		{
			return this.ReadPrimaryIndexToArray(0, int.MaxValue);
		}

		/// <summary>
		/// using bubble sort
		/// </summary>
		/// <param name="a"></param>
		/// <param name="index"></param>
		public override void InterchangeSortIndex(ref TermEntity[] a, ref PrimaryEntryEntity[] index)
		{
			// Orders by the Vietnamese key ignoring case; index is swapped in step with a, so it
			// must be at least as long as a and a[i] stays paired with index[i].
			CompareInfo ci = CompareInfo.GetCompareInfo("vi-VN");
			CompareOptions o = CompareOptions.OrdinalIgnoreCase;

			for (int i=0; i<a.Length-1;i++)
			{
				for (int j=i+1; j<a.Length; j++)
				{
					int result = ci.Compare(a[i].Keys[Setting.VIETNAMESE_INDEX], a[j].Keys[Setting.VIETNAMESE_INDEX], o);

					if (result > 0)
					{	
						/*term entity*/
						TermEntity tt= a[i];
						a[i] = a[j];
						a[j] = tt;

						/*index entity*/
						PrimaryEntryEntity pt = index[i];
						index[i]= index[j];
						index[j] = pt;
					}
				}
			}
		}

		/// <summary>
		/// update terms, which have been typed into updatingform
		/// </summary>
		/// <param name="term">term</param>
		/// <param name="oldPrimaryEntries">old primary index</param>
		/// <param name="RemovedPrimaryEntries"></param>
		/// <returns>primary entry, which is the primary key of term</returns>
		public override ArrayList  Update(PrimaryEntryEntity[] oldPrimaryEntries, ArrayList term, out ArrayList RemovedPrimaryEntries)
		{
			ArrayList NewPrimaryEntries = null;
			ArrayList NewPrimaryInfoEntries = AppendTermToDict(oldPrimaryEntries, term);
			RemovedPrimaryEntries = null;
			if (NewPrimaryInfoEntries !=null && NewPrimaryInfoEntries.Count >0)
			{
				try
				{
					// find position to insert
					long pos = 0;
					bool exactly = false;
					PrimaryEntryEntity First_PriEntity = (PrimaryEntryEntity)NewPrimaryInfoEntries[0];
					pos = this._aHashIndex[0].FindPosToInsert(First_PriEntity.Key, out exactly);
					
					// read all primary index from this pos
					if(pos < long.MaxValue) 
						NewPrimaryEntries = ReadPrimaryIndex(pos, long.MaxValue);
					else 
						NewPrimaryEntries = new ArrayList();

					// remove all primary entries which have the same primary key from originadl list
					int lower_pos =-1, upper_pos = -1;
					// The run of entries with the first new key, from lower_pos to upper_pos, is
					// moved into RemovedPrimaryEntries before the new entries go in.
					bool foundout = this.BinarySearch(NewPrimaryEntries, First_PriEntity.Key, ref lower_pos, ref upper_pos);
					RemovedPrimaryEntries = new ArrayList();
					if(foundout)
					{
						for(int i = lower_pos; i <= upper_pos; i ++)
						{
							First_PriEntity = (PrimaryEntryEntity)NewPrimaryEntries[i];
							RemovedPrimaryEntries.Add(NewPrimaryEntries[i]);
						}
						NewPrimaryEntries.RemoveRange(lower_pos, upper_pos - lower_pos + 1);
					}				// insert all new primary entries
					// Walks backwards over the even positions and inserts each at the same spot,
					// so the new entries end up in their original order.
					for(int i = NewPrimaryInfoEntries.Count -2; i >= 0; i -= 2)
					{
						First_PriEntity = (PrimaryEntryEntity)NewPrimaryInfoEntries[i];
						NewPrimaryEntries.Insert(lower_pos, First_PriEntity);
					}

					WritePrimaryIndex_UpdateSparseIndex(ref NewPrimaryEntries, pos);

					this.WriteFiles();
				}
				
				catch
				{
					
					NewPrimaryInfoEntries = null;
				}
			}
			return NewPrimaryInfoEntries;
		}
		/// <summary>
		/// find position to insert
		/// </summary>
		/// <param name="alNewPrimIndex"></param>
		/// <param name="primayIndecies"></param>
		/// <returns></returns>
		protected override int InsertNewEntries(ArrayList alNewPrimIndex, ArrayList primayIndecies)
		{	int pos=-1;
			for(int i=0; i<alNewPrimIndex.Count; i+=2)
			{
				PrimaryEntryEntity p = (PrimaryEntryEntity)alNewPrimIndex[i];
				// Entries flagged 1 in IsSupporterDefination are never inserted; the returned
				// value is the last position looked up, or -1 if none was.
				if (p.IsSupporterDefination !=1 && p.Key!=null && p.Key!="")
				{
					pos = FindPosToInsert (primayIndecies, p.Key);
					if (pos != -1)
					{
						primayIndecies.Insert(pos, p);
					}
				}
			}
			return pos;
		}
		public override bool Defragment()
		{
			bool result = true;

			/*open temply file*/
			FileStream fw = FileOperation.OpenFile(Setting.TempFile, (int)OpenFileIndex.Create);
			if (fw!=null)
			{
				BinaryWriter bw = new BinaryWriter(fw);
		
				BinaryReader br = FileOperation.OpenToRead(Setting.DictFileName);
			
				ArrayList outputIndex = new ArrayList();
				bw.BaseStream.SetLength(0);
				// Reserves the header space with zero bytes; the real header is written after
				// seeking back once all terms are copied.
				byte[] temp = new byte[Setting.DictHeaderLength];
				bw.Write(temp, 0, temp.Length);
				DictController.ConstDataLength = 0;

				try
				{
					ArrayList primaryIndex = this.ReadAllPrimaryIndex();
					if (primaryIndex!=null && primaryIndex.Count>0)
					{

						/*for each index*/
						ulong WritePos;
						TermEntity t = new TermEntity();
						foreach(PrimaryEntryEntity p in primaryIndex)
						{
							
							
							// Each term is copied to the next free spot in the temp file, which
							// drops any gaps left in the old dictionary file.
							if (t.ReadFile(br, p.FilePosition, p.Length))
							{
								
								WritePos = t.WriteFile(bw);
								DictController.ConstDataLength += p.Length;
								// ulong.MaxValue from WriteFile means the term was not written, so
								// no index entry is made for it.
								if (WritePos < ulong.MaxValue)
								{
									ulong length = ((ulong)bw.BaseStream.Position - WritePos);
									PrimaryEntryEntity pe = new PrimaryEntryEntity(t.Keys[Setting.VIETNAMESE_INDEX], 1, WritePos, length);
									outputIndex.Add(pe);

									// The primary entry is updated in place so the rewritten
									// primary index points into the new file.
									p.FilePosition = WritePos;
									p.Length = length;
									p.IsSupporterDefination = 1;

								}
							}
						}
						bw.Seek(0, SeekOrigin.Begin);
						/*write header*/
						WriteHeader(bw);

						/*write pri index*/
						WritePrimaryIndex(ref primaryIndex);


						/*write pri ne index*/
						TermController tIndex;
						ArrayList alSort;
						VnDictController vc;
						if (outputIndex != null)
						{
							tIndex = new TermController(outputIndex);
							tIndex.InterchangeSortIndex();
							alSort = tIndex.GetPrimaryIndex();

							/*create new index for vn dict*/
							vc = new VnDictController();
							vc.Build(alSort);	
						}
					}
				}
				catch
				{
					result = false;

					throw new  Exception("Không thể giảm phân mảnh trên dữ liệu!");
				}
				finally
				{
					if (br!=null) br.Close();
					if (fw!=null) fw.Close();
				}	

				/*if ok*/
				if (result)
				{
					// The temp file replaces the dictionary only after both streams are closed,
					// and it is deleted only if the copy succeeded.
					result = FileOperation.Copy(Application.StartupPath + "/" + Setting.TempFile, Application.StartupPath + "/" + Setting.DictFileName);
	
					if (result)
						FileOperation.DeleteFile(Application.StartupPath + "/" + Setting.TempFile);
				}
			}
			
			return result;
		}

		public override string DisplayContent(TermEntity[] ate, PrimaryEntryEntity[] apee)
		{
			string content =
				"<html><head><title></title><meta http-equiv='Content-Type' content='text/html; charset=utf-8'>";
			content+= SetCSS( Application.StartupPath+ "/Style.css");
			content += GetJavaScripts(Application.StartupPath + "/javaScripts.js");
			content +="</head><body style='FONT-SIZE: 10pt; FONT-FAMILY: Tahoma, Arial'>";

			// apee must be at least as long as ate; each entry's flag is passed to the term's own
			// rendering.
			for (int i=0; i<ate.Length; i++)
			{
				content += 	ate[i].DisplayContent(Setting.IS_E2V, apee[i].IsSupporterDefination , i);
				content +="<hr/>";
			}

			content +="</body></html>";
			
			return content;
		}
		#endregion
	}
}
