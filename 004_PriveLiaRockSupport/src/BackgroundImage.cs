/*
 * Wraps a native background-image record so it can be edited in a property grid, where attributes
 * set the category, order and display name of each property. Reads pass straight through to the
 * wrapper, while writes to chainage and image-size values are checked first and rejected with a
 * message box rather than an exception. The shared global-data singleton, fetched in both
 * constructors, supplies the background directory and the chainage rules. A second group of
 * methods reads and writes image metadata through a flat list in which each property item is
 * stored as three entries: id, type and value string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

using structure;

namespace PriveLia.RockSupport
{
	[TypeConverter(typeof(PropertySorter))]
	public class BackgroundImage
	{
		// CLASS MEMBER VARIABLES

		protected int m_iMajorVerson = 1;
		/// <summary>
		/// Reported together with the major number by Version, giving "1.0".
		/// </summary>
		protected int m_iMinorVersion = 0;
		/// <summary>
		/// Every property reads and writes through this object, so it must be set before any
		/// property is used; both constructors set it.
		/// </summary>
		protected structure.BackgroundImage m_wrapper;


		// PROPERTIES
        private PriveLiaClassLibrary.Source.GlobalData m_globalData;
		[Browsable(false)]
		public structure.BackgroundImage Wrapper
		{
			get { return m_wrapper; }
			set { m_wrapper = value; }
		}
		[Browsable(false)]
		[PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayVersion")]
        public string Version
		{
			// Joins the two numbers with a dot, for example 1 and 0 give "1.0".
			get { return String.Format("{0}.{1}", MajorVerson, MinorVersion); }
		}
		[Browsable(false)]
		[PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
		public int MajorVerson
		{
			get { return m_iMajorVerson; }
		}
		[Browsable(false)]
		[PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
		public int MinorVersion
		{
			get { return m_iMinorVersion; }
		}

		[PropertyOrder(PropertySortOrder.eBackgroundImageType)]
		[PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayBackgroundImageType")]
		public string BackgroundImageType
		{
			get
			{
				// Kept for any entity type not listed below, such as eLegend.
				string strType = "Background Image";
				switch (Wrapper.GetType())
				{
					case BackgroundImageEntity.eHardness:
                        strType = PriveLia.RockSupport.Properties.Resource.strBackgroundImageEntityHardness;
						break;
					case BackgroundImageEntity.eCracked:
                        strType = PriveLia.RockSupport.Properties.Resource.strBackgroundImageEntityCracked;
						break;
					case BackgroundImageEntity.eWaterOccurrence:
                        strType = PriveLia.RockSupport.Properties.Resource.strBackgroundImageEntityWaterOccurrence;
						break;
					case BackgroundImageEntity.ePhotoOfSurface:
                        strType = PriveLia.RockSupport.Properties.Resource.strBackgroundImageEntityPhotoOfSurface;
						break;
					case BackgroundImageEntity.eHandSketch:
                        strType = PriveLia.RockSupport.Properties.Resource.strBackgroundImageEntityHandSketch;
						break;
				}
				return strType;
			}
			// Assignments are ignored; the text is always derived from the wrapper's type.
			set { }
		}
		[Browsable(false)]
		public string DocumentFolder
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				// Built as background directory, a backslash, a subfolder chosen by entity type
				// and a trailing backslash, for example "<dir>\Skisse\" for a hand sketch.
				sb.Append(m_globalData.Backgrounditory);
				sb.Append("\\");
				switch (Wrapper.GetType())
				{
					case BackgroundImageEntity.eHardness:
  						sb.Append("Hardhet");
						break;
					case BackgroundImageEntity.eCracked:
						sb.Append("Oppsprekking");
						break;
					case BackgroundImageEntity.eWaterOccurrence:
						sb.Append("Vannforekomster");
						break;
					case BackgroundImageEntity.ePhotoOfSurface:
						sb.Append("FotoAvOverflate");
						break;
					case BackgroundImageEntity.eHandSketch:
						sb.Append("Skisse");
						break;
					case BackgroundImageEntity.eLegend:
						sb.Append("Legend");
						break;
				}
				// An entity type with no case adds no subfolder, so the result ends in two
				// backslashes.
				sb.Append("\\");		
				return sb.ToString();
			}		
		}
		[PropertyOrder(PropertySortOrder.eSurveyor)]
		[PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplaySurveyor")]
		public virtual string Surveyor
		{
			get { return Wrapper.GetSurveyor(); }
			set { Wrapper.SetSurveyor(value); }
		}
		[PropertyOrder(PropertySortOrder.eComment)]
		[PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
		[PropertyDisplayName("strDisplayComment")]
        public virtual string Comment
		{
			get { return Wrapper.GetComment(); }
			set { Wrapper.SetComment(value); }
		}
		[Editor(typeof(BackgroundImageEditor), typeof(UITypeEditor))]
		[PropertyOrder(PropertySortOrder.eBackgroundImageFile)]
		[PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayBackgroundImageFile")]
		public virtual string BackgroundImageFile
		{
			get
			{
				string strPath, strFile;
				Wrapper.GetBackgroundImage(out strPath, out strFile);
				// Only the path part is returned; the file name from the same call is dropped.
				return strPath;
			}
			set
			{
				// The change is wrapped in Transact and Commit, and the global background
				// directory is passed along with the chosen file.
				Wrapper.Transact();
				string strFile;
				// The file name returned through the out parameter is not used.
				Wrapper.SetBackgroundImage(value, m_globalData.Backgrounditory, out strFile);
				Wrapper.Commit();
			}
		}	
		[Browsable(false)]
		public virtual bool HasDateTime
		{
			get { return Wrapper.HasDateTime(); }
		}
		[TypeConverter(typeof(DefaultDateConverter))]
		[PropertyOrder(PropertySortOrder.eDateTime)]
		[PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayDateTime")]
        public virtual DateTime DateTime
		{
			get 
			{ 
				return Wrapper.GetDateTime(); 
			}
			set 
			{ 
				Wrapper.SetDateTime(value); 
			}
		}
		[TypeConverter(typeof(DefaultDoubleConverter))]
		[PropertyOrder(PropertySortOrder.eFromChainage)]
		[PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayFromChainage")]
        public virtual double FromChainage
		{
			get { return Wrapper.GetFromChainage(); }
			set 
			{ 
				StringBuilder sbUnCovered = new StringBuilder(); 
				int iErr = 0;
				// double.MaxValue is treated as an empty entry and is never stored.
				if (value == double.MaxValue)
				{
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
				}
				else if (!m_globalData.IsValidChainage(value))
				{
					RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrorChainageNotValid);
				}
				else if (!RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, value, Wrapper.GetToChainage(), sbUnCovered, ref iErr))
				{
					// An error code of -2 from the validator picks the uncovered-DCM message; any
					// other failure picks the general uncovered-interval message.
					RockSupportMessageBox.Show(iErr==-2 ? PriveLia.RockSupport.Properties.Resource.strErrIntervalDCMNotCovered : PriveLia.RockSupport.Properties.Resource.strErrIntervalNotCovered);
				}
                else if (Wrapper.GetToChainage() == value) {
                    RockSupportMessageBox.Show(PriveLiaClassLibrary.Forms.BackgroundImageAdmin.GetMessage(1));
                    
                }
				else if (value > Wrapper.GetToChainage())
				{
					RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrFromChainageMoreThanTo);
				}
				else
				{
					Wrapper.SetFromChainage(value); 
				}
			}
		}
		[TypeConverter(typeof(DefaultDoubleConverter))]
		[PropertyOrder(PropertySortOrder.eToChainage)]
		[PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayToChainage")]
        public virtual double ToChainage
		{
			get { return Wrapper.GetToChainage(); }
			set 
			{ 
				StringBuilder sbUnCovered = new StringBuilder();
				int iErr = 0;
				// Mirrors the FromChainage checks: the empty marker, an invalid chainage, an
				// uncovered interval, equality with From and a value below From each block the
				// store.
				if (value == double.MaxValue)
				{
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
				}
				else if (!m_globalData.IsValidChainage(value))
				{
					RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrorChainageNotValid);
				}
				else if (!RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, value, Wrapper.GetToChainage(), sbUnCovered, ref iErr))
				{
					RockSupportMessageBox.Show(iErr==-2 ? PriveLia.RockSupport.Properties.Resource.strErrIntervalDCMNotCovered : PriveLia.RockSupport.Properties.Resource.strErrIntervalNotCovered);
				}
				else if (value == Wrapper.GetFromChainage())
				{
                    RockSupportMessageBox.Show(PriveLiaClassLibrary.Forms.BackgroundImageAdmin.GetMessage(1));
				}
				else if (value < Wrapper.GetFromChainage())
				{
					RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrFromChainageMoreThanTo);
				}
				else
				{
					Wrapper.SetToChainage(value); 
				}
			}
		}
		[TypeConverter(typeof(DefaultDoubleConverter))]
		[PropertyOrder(PropertySortOrder.eImageWidth)]
		[PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayImageWidth")]
        public virtual double ImageWidth
		{
			get 
			{ 
				return Wrapper.GetImageWidth(); 
			}
			set 
			{ 
				if (value == double.MaxValue)
				{
					RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
				}
				else if (value <= 0.0)
				{
					RockSupportMessageBox.Show(PriveLiaClassLibrary.Forms.BackgroundImageAdmin.GetMessage(0));
				}
				else
				{
					Wrapper.SetImageWidth(value); 
				}
			}
		}
		[TypeConverter(typeof(DefaultDoubleConverter))]
		[PropertyOrder(PropertySortOrder.eImageOffset)]
		[PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayImageOffset")]
        public virtual double ImageOffset
		{
			get 
			{ 
				return Wrapper.GetImageOffset(); 
			}
			set 
			{
				// Unlike ImageWidth, zero and negative offsets are accepted.
				if (value == double.MaxValue)
				{
					RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
				}
				else
				{
					Wrapper.SetImageOffset(value); 
				}
			}
		}
		
		
		// CONSTUCTORS
         
		public BackgroundImage(RefLine pRefLine, BackgroundImageEntity type)
		{
			// Creates a new wrapper for the given reference line and entity type.
			m_wrapper = new structure.BackgroundImage(pRefLine, type);
            m_globalData = PriveLiaClassLibrary.Source.GlobalData.GetSingleton();
		}

        	/// <summary>
		/// Only to be used for casting from 
		/// a Backgroundimage wrapper object
		/// </summary>
		public BackgroundImage(structure.BackgroundImage src)
		{
			// Stores the given wrapper object itself, so edits made here show up in anyone else
			// holding it.
			m_wrapper = src;
            m_globalData = PriveLiaClassLibrary.Source.GlobalData.GetSingleton();
		}

		// CLASS METHODS

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(BackgroundImageType);
			sb.Append(": ");
			
			// Lists this object's properties through TypeDescriptor and keeps only browsable ones,
			// which hides Wrapper, DocumentFolder and the version properties.
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this);
			foreach (PropertyDescriptor property in pdc)
			{
				try
				{
					// Any getter that throws is skipped by the empty catch, so one failing
					// property does not stop the rest of the text.
					if (property.IsBrowsable  && property.GetValue(this) != null)
					{
						// Each pair is followed by ", ", so the text ends with a trailing comma
						// and space.
						sb.AppendFormat("{0}={1}, ", property.Name, property.GetValue(this).ToString());	
					}
				}
				catch {}
			}
			return sb.ToString();
		}

		public virtual short NumberOfPoints()
		{
			return Wrapper.NumberOfPoints();
		}

		/// <summary>
		/// Appends three entries per property item to lMetaData (id as int, type as short and a
		/// display string) and returns the number of items; WriteImageMetaData reads this same
		/// layout back.
		/// </summary>
		public int ReadImageMetaData(ref ArrayList lMetaData, string sFileName)
		{
			int count,   j;
			short intValue;
			int rVal;
			uint uRVal;
			double dRVal;
			string strRVal;
			StringBuilder sbVAlue;
			byte bValue;

			// Opens the file as a Bitmap; it is disposed after the loop.
			Image pic = new Bitmap(sFileName);

			// For each meta data string
			PropertyItem[] pMetaData = pic.PropertyItems;
			for(count = 0; count < pMetaData.Length; count++)
			{
				// Format the write style based on type
				switch (pMetaData[count].Type)
				{
					// Type 1 is a single byte, shown as its decimal value.
					case 1:
						bValue = pMetaData[count].Value[0];
						strRVal = bValue.ToString();
						break;
					// Type 2 copies every byte up to Len as a char, including any terminating zero
					// byte.
					case 2:
						sbVAlue = new StringBuilder();
						for (j=0; j<pMetaData[count].Len;j++)
						{
							bValue = pMetaData[count].Value[j];
							sbVAlue.Append((char)bValue);
						}
						strRVal = sbVAlue.ToString();
						break; 
					// Type 3 is a 16-bit value stored low byte first, for example bytes {0x34,
					// 0x12} give 0x1234 = 4660.
					case 3:
						intValue = pMetaData[count].Value[1];
						bValue = pMetaData[count].Value[0];
						intValue = (short)(intValue << 8);
						intValue |= bValue;
						strRVal = intValue.ToString();
						break; 
					case 4:
						Decode32(pMetaData[count].Value, 0, out rVal, out uRVal);
						strRVal = rVal.ToString();
						break;
					// Type 5 holds two unsigned 32-bit values, a numerator and a denominator; the
					// string is "num,den,ratio", for example 72 and 1 give "72,1,72".
					case 5:
						Decode32(pMetaData[count].Value, 0, out rVal, out uRVal);
						int rVal2;
						uint uRVal2;
						Decode32(pMetaData[count].Value, 4, out rVal2, out uRVal2);
						dRVal = (double)uRVal / (double)uRVal2;
						strRVal = uRVal.ToString() + "," + uRVal2.ToString() + "," + dRVal.ToString();
						break;
					case 6:
						strRVal = "Error: Undefined Image Code 6";
						break;
					case 7:
						strRVal = "Error: Undefined Image Code 7";
						break;
					case 8:
						strRVal = "Error: Undefined Image Code 8";
						break;
					// Type 9 is a signed 32-bit value, decoded the same way as type 4.
					case 9:
						Decode32(pMetaData[count].Value, 0, out rVal, out uRVal);
						strRVal = rVal.ToString();
						break;
					// Type 10 is the signed counterpart of type 5 and uses the same
					// "num,den,ratio" layout.
					case 10:
						Decode32(pMetaData[count].Value, 0, out rVal, out uRVal);
						Decode32(pMetaData[count].Value, 4, out rVal2, out uRVal2);
						dRVal = (double)rVal / (double)rVal2;
						strRVal = rVal.ToString() + "," + rVal2.ToString() + "," + dRVal.ToString();
						break;
					default:
						strRVal = "Error: Illegal Image Code " + pMetaData[count].Type.ToString();
						break;
				}
				// Add record to list
				lMetaData.Add(pMetaData[count].Id);
				lMetaData.Add(pMetaData[count].Type);
				lMetaData.Add(strRVal);
			}

			pic.Dispose();
            return pMetaData.Length;
		}

		/// <summary>
		/// Reads four bytes starting at iOffset, least significant first, and returns them as both
		/// signed and unsigned; for example {0xFF,0xFF,0xFF,0xFF} gives -1 and 4294967295.
		/// </summary>
		public void Decode32(byte[] bValues, int iOffset, out int rVal, out uint uRVal)
		{
			int count;
			int iStore = 0;
			uint uStore = 0;
			byte bValue;
			// Walks from the highest byte down, shifting the total left by 8 each time, so the
			// byte at iOffset ends up as the lowest 8 bits.
			for (count=3; count>=0; count--)
			{
				bValue = bValues[count+iOffset];
				iStore = (int)(iStore << 8) | bValue;
				uStore = (uint)(uStore << 8) | bValue;
			}
			rVal = iStore;
			uRVal = uStore;
		}

        /// <summary>
        /// Takes lists laid out as ReadImageMetaData builds them, with one item for every three
        /// entries, and writes the values back into the image file; the id and type entries must be
        /// boxed int and short, or the unboxing casts throw.
        /// </summary>
        public int WriteImageMetaData(ArrayList lMetaData, string sFileName)
		{
			int count, j, iLen, offset;
			short shValue = 0;
			int iValue = 0;
            uint uValue = 0;
			byte [] bData;
			char[] cSep = {','};
			string strTemp;
			string[] strArg;
			PropertyItem [] pMetaData;

			// Open image file						
			Image pic = new Bitmap(sFileName);

			// Create a new metaData array
			pMetaData = new PropertyItem[lMetaData.Count/3];
			for (count=0; count<(lMetaData.Count/3); count++)
			{
				// Create a new metaData record
				pMetaData[count] = CreatePropertyItem();

				pMetaData[count].Id = (int)lMetaData[count*3];
				pMetaData[count].Type = (short)lMetaData[count*3+1];
				offset = count*3+2;
				strTemp = (string)lMetaData[offset];
				// Only the rational types 5 and 10 use the split parts; for "72,1,72" the first
				// two parts become the numerator and the denominator.
				strArg = strTemp.Split(cSep);

				// Format the write style based on type
				switch (pMetaData[count].Type)
				{
					case 1:
						pMetaData[count].Len = 1;
						bData = new byte[1];
						bData[0] = byte.Parse(strTemp);
						break;
					case 2:
						// Type 2 is written as one byte per character followed by a terminating
						// zero, so "abc" becomes 4 bytes.
						iLen = strTemp.Length+1;
						pMetaData[count].Len = iLen;
						bData = new byte[iLen];
						for (j=0; j<iLen; j++)
						{
 							if (j<(iLen-1))
							{
								bData[j] = (byte)strTemp[j];
							}
							else
							{
								bData[j] = 0;
							}
						}
						break; 
					case 3:
						pMetaData[count].Len = 2;
						shValue = short.Parse(strTemp);
						bData = new byte[2];
						// The short is split low byte first, matching the type 3 read.
						bData[0] = (byte)(shValue & 255);
						bData[1] = (byte)(shValue >> 8);
						break; 
					case 4:
						pMetaData[count].Len = 4;
						iValue = int.Parse(strTemp);
						bData = new byte[4];
						Encode32(ref bData, iValue, uValue, 0, true);
						break;
					case 5:
						pMetaData[count].Len = 8;
						bData = new byte[8];
						// For type 5 the numerator goes in bytes 0-3 and the denominator in bytes
						// 4-7, both unsigned.
						Encode32(ref bData, shValue, uint.Parse(strArg[0]), 0, false);
						Encode32(ref bData, shValue, uint.Parse(strArg[1]), 4, false);
						break;
					case 9:
						pMetaData[count].Len = 4;
						iValue = int.Parse(strTemp);
						bData = new byte[4];
						Encode32(ref bData, iValue, uValue, 0, true);
						break;
					case 10:
						pMetaData[count].Len = 8;
						bData = new byte[8];
						Encode32(ref bData, shValue, uint.Parse(strArg[0]), 0, true);
						Encode32(ref bData, shValue, uint.Parse(strArg[1]), 4, true);
						break;
					default:
						// Types 6, 7, 8 and any unknown type are skipped, so nothing is written
						// for them.
						continue;
				}
				pMetaData[count].Value = bData;
				pic.SetPropertyItem(pMetaData[count]);
			}
			
			// Overwrite original file with edited file
   			pic.Save(sFileName+"¤", ImageFormat.Jpeg);;
			// The image must be disposed before the original is deleted and the temporary file
			// moved into its place.
			pic.Dispose();
			System.IO.File.Delete(sFileName);
			System.IO.File.Move(sFileName+"¤", sFileName);
			// Always returns 0; parse or file errors come out as exceptions.
			return 0;
		}

		/// <summary>
		/// Writes four bytes at iOffset, least significant first, taken from iValue when bSigned is
		/// true and from uValue otherwise; for example 258 gives {0x02, 0x01, 0x00, 0x00}.
		/// </summary>
		private void Encode32(ref byte[] bTarget, int iValue, uint uValue, int iOffset, bool bSigned)
		{
			for(int i=0; i<=3; i++)
			{
				if (bSigned)
				{
					bTarget[i+iOffset] = (byte)((iValue >> (i*8)) & 255);
				}
				else
				{
					bTarget[i+iOffset] = (byte)((uValue >> (i*8)) & 255);
				}
			}
		}
		/// <summary>
		/// PropertyItem has no public constructor, so reflection is used to create an empty item to
		/// fill in.
		/// </summary>
		private PropertyItem CreatePropertyItem()
		{
			// Create an instance through its non-public constructor
			return (PropertyItem) Activator.CreateInstance(typeof(PropertyItem), true);
		}

	}
}
