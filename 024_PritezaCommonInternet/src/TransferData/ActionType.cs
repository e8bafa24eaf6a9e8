using System;

namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// ActionType is identifier of concrete action.
	/// </summary>
	public enum ActionType
	{
        /// <summary>
		/// Unknown.
		/// </summary>
		Unknown=0,

		/// <summary>
		/// Send hardware UserID.
		/// </summary>
		Authentication	=0x0001,

		/// <summary>
		/// If the authentication is faild.
		/// </summary>
		AuthenticationFailed=0x0002,

		/// <summary>
		/// Download start.
		/// </summary>
		BeginDownload   =0x0004,

		/// <summary>
		/// Download couple of bytes.
		/// </summary>
		EndDownload=0x0008 ,
		
		/// <summary>
		/// Add update item.
		/// </summary>
		AddUpdateItem  =0x0010 ,

		/// <summary>
		/// Edit update item.
		/// </summary>
		EditUpdateItem =0x0020,
		
		/// <summary>
		/// Delete update item.
		/// </summary>
		DeleteUpdateItem=0x0040,
		
		/// <summary>
		/// NOT USED!
		/// </summary>
		AuthenticationFailed_EndDataSupport =0x0080,

        /// <summary>
        /// NOT USED!
        /// </summary>
        AuthenticationFailed_ProductNotRegistered =0x0100,
		
		/// <summary>
		/// Post Priteza message.
		/// </summary>
		PostPritezaMessage=300,

		/// <summary>
		/// Delete Priteza message.
		/// </summary>
		DeletePritezaMessage=310,

		/// <summary>
		/// The application is closed.
		/// </summary>
		ProgramClose=400,
		
		/// <summary>
		/// The application starts.
		/// </summary>
		ProgramStart=410,

		/// <summary>
		/// Runs Internal version of Photo Tuning.
		/// </summary>
		RunPhototuningInternal=500,
        
		/// <summary>
		/// Runs Demo version of Photo Tuning.
		/// </summary>
		RunPhototuningDemo=510,

		/// <summary>
		/// Runs Migration version of Photo Tuning.
		/// </summary>
		RunPhototuningMigration=520,

		/// <summary>
		/// Runs Perpetual version of Photo Tuning.
		/// </summary>
		RunPhototuningPerpetual=530,

		/// <summary>
		/// Runs TimePeriod(or subscription) version of Photo Tuning.
		/// </summary>
		RunPhototuningTimePeriod=540,

		/// <summary>
		/// Runs Unknown version of Photo Tuning.
		/// </summary>
		RunPhototuningUnknown=550,

		/// <summary>
		/// Client part is done. Not used in Photo Tuning.
		/// </summary>
		RunClusterRenderingServer=560,

		/// <summary>
		/// Client part is done.Not used in Photo Tuning.
		/// </summary>
		CloseClusterRenderingServer=570,

		/// <summary>
		/// Runs PritezaLive.
		/// </summary>
		RunPritezaLive = 580,

		/// <summary>
		/// Runs PritezaLive Version.
		/// </summary>
		RunPritezaLiveVR=585,

		/// <summary>
		/// Runs PritezaKitchen.
		/// </summary>
		RunPritezaKitchen=590,

		/// <summary>
		/// Error launching Photo Tuning.
		/// </summary>
		ProgramUnhandledError=600,

		/// <summary>
		/// The key is disconnected!!!.NOT USED.
		/// </summary>
		DisconnectOnlineVersion=610,

		/// <summary>
		/// Runs Priteza Create.
		/// </summary>
		RunPritezaViMotion=620,

		/// <summary>
		/// Update Tile data base.
		/// </summary>
		UpdateTileDbFromPriteZaServer=700,

		/// <summary>
		/// Update Sanitary data base.
		/// </summary>
		UpdateSaniDbFromPriteZaServer=710,

		/// <summary>
		/// Update Material data base.
		/// </summary>
		UpdateMaterialDbFromPriteZaServer = 720,

		/// <summary>
		/// Update Program  form Priteza Serer.
		/// </summary>
		UpdateProgramFromPriteZaServer=730,

		/// <summary>
		/// Add Photo Tuning project to Priteza server.
		/// </summary>	
		AddProjectToPriteZaServer=740,

		/// <summary>
		///  Retrieve Photo Tuning project from Priteza server.
		/// </summary>	
		GetProjectromPriteZaServer=750,

		/// <summary>
		///  Get the tile data base from Priteza server.
		/// </summary>	
		UsingNetworkTilePriteZaServer=760,

		/// <summary>
		/// The last record ID. Use this if new ( unknown) enumerator is contact.
		/// </summary>	
		PriteZaServerUncknownAction=770,
	}
}
