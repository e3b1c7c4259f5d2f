using System;
using System.Runtime.InteropServices;
using System.Text;


namespace NetAPI
{
	/// <summary>
	/// Entry point to download and upload support for printer resources, including stored formats and image files.
	/// </summary>
	public class ResourcesAPI : IDisposable
	{
		/// <summary>
		/// No CharSet is set, so strApplication uses the platform default string marshalling.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CreateResourcesClass")]
		static extern IntPtr CreateResourcesClass(string strApplication);
		[DllImport("API.dll", EntryPoint="DestroyResourcesClass")]
		static extern void DestroyResourcesClass(IntPtr papiResources);

		/// <summary>
		/// The handle owned by this instance. It is zero before creation and after Dispose, and
		/// every wrapper passes it unchecked.
		/// </summary>
		private IntPtr m_pNativeObject = IntPtr.Zero;

		/// <summary>
		/// Creates an instance of resources API with name specifying the instance.
		/// </summary>	
		public ResourcesAPI(string strApplication)
		{
			m_pNativeObject = CreateResourcesClass(strApplication);
		}

		/// <summary>
		/// Destroys the resources API native object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Follows the same pattern as PrinterAPI. The handle is destroyed at most once because it
		/// is zeroed afterwards.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if (m_pNativeObject != IntPtr.Zero)
			{
				ResourcesAPI.DestroyResourcesClass(m_pNativeObject);
				m_pNativeObject = IntPtr.Zero;
			}
			if (bDisposing)
				GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Destroys the resources API native object.
		/// </summary>
		~ResourcesAPI()
		{
			Dispose(false);
		}

		/// <summary>
		/// Unlike the neighbouring imports, this one sets no CharSet, so both strings use the
		/// platform default marshalling.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CallLoadLNT")]
		static extern int CallLoadLNT(IntPtr papiResources, string strAlias, string strLNT);

		/// <summary>
		/// Loads a format program into the printer and associates it with a print alias.
		/// </summary>
		/// <param name="strAlias">The format and print alias.</param>
		/// <param name="strLNT">The format program.</param>
		/// <returns>Success or Failure</returns>
		public int LoadLNT(string strAlias, string strLNT)
		{
			return ResourcesAPI.CallLoadLNT(m_pNativeObject, strAlias, strLNT);
		}

		[DllImport("API.dll", EntryPoint="CallSaveLNT", CharSet=CharSet.Ansi)]
		static extern int CallSaveLNT(IntPtr papiResources, string strAlias, string strPath);

		/// <summary>
		/// Saves a format program from the printer and associates it with a print alias.
		/// </summary>
		/// <param name="strAlias">The format and print alias.</param>
		/// <param name="strPath">The file path.</param>
		/// <returns>Success or Failure</returns>
		public int SaveLNT(string strAlias, string strPath)
		{
			return ResourcesAPI.CallSaveLNT(m_pNativeObject, strAlias, strPath);
		}


		/// <summary>
		/// The native result arrives as a four-byte BOOL and becomes a bool, unlike the int status
		/// codes returned by CheckLNT and CheckFont.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CallRemoveLNT", CharSet=CharSet.Ansi)]
		static extern bool CallRemoveLNT(IntPtr papiResources, string strAlias);

		/// <summary>
		/// Unloads a format program from the printer.
		/// </summary>
		/// <param name="strAlias">The format and print alias.</param>
		/// <returns>Success or Failure</returns>
		public bool RemoveLNT(string strAlias)
		{
			return ResourcesAPI.CallRemoveLNT(m_pNativeObject, strAlias);
		}

		[DllImport("API.dll", EntryPoint="CallCheckLNT", CharSet=CharSet.Ansi)]
		static extern int CallCheckLNT(IntPtr papiResources, string strAlias);

		/// <summary>
		/// Checks for the presence of a format program associated with a print alias.
		/// </summary>
		/// <param name="strAlias">The format and print alias.</param>
		/// <returns>Success or Failure</returns>
		public int CheckLNT(string strAlias)
		{
			return ResourcesAPI.CallCheckLNT(m_pNativeObject, strAlias);
		}

		[DllImport("API.dll", EntryPoint="CallValidateLNTFile", CharSet=CharSet.Ansi)]
		static extern int CallValidateLNTFile(IntPtr papiResources, string strPath);

		/// <summary>
		/// Validates a LNT file.
		/// </summary>
		/// <param name="strPath">The file path.</param>
		/// <returns>Success or Failure</returns>
		public int ValidateLNTFile(string strPath)
		{
			return ResourcesAPI.CallValidateLNTFile(m_pNativeObject, strPath);
		}

		[DllImport("API.dll", EntryPoint="CallSaveImage", CharSet=CharSet.Ansi)]
		static extern int CallSaveImage(IntPtr papiResources, string strAlias, string strPath);

		/// <summary>
		/// Saves a graphic image out of the printer and associates it with a graphic alias.
		/// </summary>
		/// <param name="strAlias">The graphic alias.</param>
		/// <param name="strPath">The image on Host.</param>
		/// <returns>Success or Failure</returns>
		public int SaveImage(string strAlias, string strPath)
		{
			return ResourcesAPI.CallSaveImage(m_pNativeObject, strAlias, strPath);
		}

		/// <summary>
		/// Returns bool like RemoveLNT, while CheckFont returns an int status for the same kind of
		/// check.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CallCheckImage", CharSet=CharSet.Ansi)]
		static extern bool CallCheckImage(IntPtr papiResources, string strAlias);

		/// <summary>
		/// Checks for the presence of an graphic image in the printer.
		/// </summary>
		/// <param name="strAlias">The graphic alias.</param>
		/// <returns>Success or Failure</returns>
		public bool CheckImage(string strAlias)
		{
			return ResourcesAPI.CallCheckImage(m_pNativeObject, strAlias);
		}

		[DllImport("API.dll", EntryPoint="CallSaveFont", CharSet=CharSet.Ansi)]
		static extern int CallSaveFont(IntPtr papiResources, string strAlias, string strPath);

		/// <summary>
		/// Saves a bit mapped font out of the printer and associates it with a graphic alias.
		/// </summary>
		/// <param name="strAlias">The font alias.</param>
		/// <param name="strPath">The font on Host.</param>
		/// <returns>Success or Failure</returns>
		public int SaveFont(string strAlias, string strPath)
		{
			return ResourcesAPI.CallSaveFont(m_pNativeObject, strAlias, strPath);
		}

		[DllImport("API.dll", EntryPoint="CallCheckFont", CharSet=CharSet.Ansi)]
		static extern int CallCheckFont(IntPtr papiResources, string strAlias);

		/// <summary>
		/// Checks for the presence of an bit mapped font in the printer.
		/// </summary>
		/// <param name="strAlias">The font alias.</param>
		/// <returns>Success or Failure</returns>
		public int CheckFont(string strAlias)
		{
			return ResourcesAPI.CallCheckFont(m_pNativeObject, strAlias);
		}

		[DllImport("API.dll", EntryPoint="CallGetErrorText", CharSet=CharSet.Ansi)]
		static extern int CallGetErrorText(IntPtr papiResources, int nErrorId, StringBuilder strErrorText, ref int nWritten, int nLength);

		public string GetErrorText(int errorID)
		{
			// The capacity here and the nLength argument are both 255. Changing one without the
			// other lets the native side believe it has more room than the buffer holds.
			StringBuilder   errorTextStr = new StringBuilder(255);
			int written =0;

			// Because CharSet is Ansi, the native side writes single-byte text, which is converted
			// into the StringBuilder on return.
			int status = CallGetErrorText(m_pNativeObject, errorID, errorTextStr , ref written, 255);
			// Only status 0 counts as success. Any other status yields the fixed message, and the
			// buffer contents are not used.
			if(status == 0)
				return errorTextStr.ToString();
			else 
				return "Failed to get error text.";
		}

	}
}
