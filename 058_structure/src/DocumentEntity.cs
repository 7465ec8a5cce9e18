namespace structure
{
	/// <summary>
	/// The kinds of document registration (none is 0), followed by the further kinds of entry the
	/// plan drawing shows and filters for the documentation.
	/// </summary>
	public enum DocumentEntity
	{
		DOC_NODOC,
		RS_DOCUMENTREG_FOTO,
		RS_DOCUMENTREG_TEKST,
		RS_DOCUMENTREG_INJEKSJON,
		RS_DOCUMENTREG_LABTEST,
		RS_DOCUMENTREG_MWD,
		ePhotoCamera,
		ePhotoDirection,
		ePhotoRange,
		ePhotoComment,
		eSketch,
		// The registration kinds under the names the geology editor's tree uses.
		de_Photo = RS_DOCUMENTREG_FOTO,
		de_Text = RS_DOCUMENTREG_TEKST,
		de_Grouting = RS_DOCUMENTREG_INJEKSJON,
		de_LabTest = RS_DOCUMENTREG_LABTEST,
		de_MWD = RS_DOCUMENTREG_MWD
	}
}
