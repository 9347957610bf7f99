/*
 * Keeps two Asset snapshots for a scan comparison as byte arrays inside a private data holder, and
 * that holder is itself binary-serialized to and from one byte array for storage. AssetA, AssetB
 * and Data each check their own load span. When the entity is neither new nor loading and that
 * span is still NotLoaded, they mark it for loading and call ScanComparisonService.Fill before
 * reading. Setting an asset serializes it straight into the holder and marks both the asset span
 * and the data span. Cached Asset objects are decoded from the holder only while their field is
 * null.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Philosophy:  Don't pay for expensive operations you don't use.
	/// All database reads are deferred until the value is requested.  All 
	/// database writes are cached until Save is called so the logical Save operation
	/// can be a single database call.
	/// </summary>
	public class ScanComparison : ScanComparisonBase
	{
		/// <summary>
		/// Marked Serializable so BinaryFormatter can write it; on reading, the binder below admits
		/// only this type.
		/// </summary>
		[Serializable]
		private class ScanComparisonData
		{
			private byte[] _assetAData;
			private byte[] _assetBData;

			public byte[] AssetAData
			{
				get { return _assetAData; }
				set { _assetAData = value; }
			}

			public byte[] AssetBData
			{
				get { return _assetBData; }
				set { _assetBData = value; }
			}
		}

		/// <summary>
		/// Allows only the comparison data type to be read back from stored bytes.
		/// </summary>
		private sealed class ScanComparisonDataBinder : SerializationBinder
		{
			/// <summary>
			/// Only the full type name is compared and the assembly name is ignored. Any other name
			/// throws SerializationException, which DeserializeScanComparisonData wraps in
			/// FenvoliaException.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(ScanComparisonData).FullName)
				{
					return typeof(ScanComparisonData);
				}

				throw new SerializationException(string.Format("Unexpected type {0} in scan comparison data.", typeName));
			}
		}

		private Fenvolia.cAsset.Facade.Schema.Asset _assetA;
		private Fenvolia.cAsset.Facade.Schema.Asset _assetB;
		private ScanComparisonData _data;
		#region Load state by LoadState...

		/// <summary>
		/// Constructor for new scan comparison
		/// </summary>
		public ScanComparison()
			: base(0)
		{

		}

		/// <summary>
		/// Constructor for existing scan comparison
		/// </summary>
		/// <param name="identifier"></param>
		public ScanComparison(int identifier)
			: base(identifier, new ScanComparisonLoadSpan(false))
		{
		}

		/// <summary>
		/// Constructor for existing scan comparison
		/// </summary>
		/// <param name="identifier"></param>
		public ScanComparison(int identifier, ScanComparisonLoadSpan scanComparisonLoadSpan)
			: base(identifier, scanComparisonLoadSpan)
		{
		}

		public Fenvolia.cAsset.Facade.Schema.Asset AssetA
		{
			get
			{
				// Fill runs only for an existing entity outside loading whose AssetA span is still
				// NotLoaded. The lazy load is logged only when Load was false, and Load is set
				// true before Fill is called.
				if (IsLoading == false &&
					IsNew == false &&
					LoadSpan.AssetA.State == LoadSpanState.NotLoaded)
				{
					if (LoadSpan.AssetA.Load == false)
					{
						LogLazyLoad();
						LoadSpan.AssetA.Load = true;
					}

					ScanComparisonService.Fill(this);
				}

				// Reading Data here can trigger a second Fill if the data span is still NotLoaded.
				// The decoded asset is then cached, so later reads skip Deserialize.
				if (_assetA == null)
				{
					if (Data == null)
					{
						Data = new ScanComparisonData();
					}
					_assetA = Fenvolia.cAsset.Facade.Schema.Asset.Deserialize(Data.AssetAData);
				}
				return _assetA;
			}
			set
			{
				_assetA = value;

				if (Data == null)
				{
					Data = new ScanComparisonData();
				}
				Data.AssetAData = _assetA.Serialize();

				// While loading, both spans become Loaded so values coming from the database do
				// not count as changes. Otherwise both become Dirty, because the asset bytes live
				// in the data holder that gets saved.
				if (IsLoading)
				{
					LoadSpan.AssetA.SetState(LoadSpanState.Loaded);
					LoadSpan.Data.SetState(LoadSpanState.Loaded);
				}
				else
				{
					LoadSpan.AssetA.SetState(LoadSpanState.Dirty);
					LoadSpan.Data.SetState(LoadSpanState.Dirty);
				}
			}
		}

		public Fenvolia.cAsset.Facade.Schema.Asset AssetB
		{
			get
			{
				if (IsLoading == false &&
					IsNew == false &&
					LoadSpan.AssetB.State == LoadSpanState.NotLoaded)
				{
					if (LoadSpan.AssetB.Load == false)
					{
						LogLazyLoad();
						LoadSpan.AssetB.Load = true;
					}

					ScanComparisonService.Fill(this);
				}

				if (_assetB == null)
				{
					if (Data == null)
					{
						Data = new ScanComparisonData();
					}
					_assetB = Fenvolia.cAsset.Facade.Schema.Asset.Deserialize(Data.AssetBData);
				}
				return _assetB;
			}
			set
			{
				_assetB = value;

				if (Data == null)
				{
					Data = new ScanComparisonData();
				}
				Data.AssetBData = _assetB.Serialize();

				if (IsLoading)
				{
					LoadSpan.AssetB.SetState(LoadSpanState.Loaded);
					LoadSpan.Data.SetState(LoadSpanState.Loaded);
				}
				else
				{
					LoadSpan.AssetB.SetState(LoadSpanState.Dirty);
					LoadSpan.Data.SetState(LoadSpanState.Dirty);
				}
			}
		}

		/// <summary>
		/// Never returns null: after any Fill, an empty holder is created if none was set.
		/// </summary>
		private ScanComparisonData Data
		{
			get
			{
				if (IsLoading == false &&
					IsNew == false &&
					LoadSpan.Data.State == LoadSpanState.NotLoaded)
				{
					if (LoadSpan.Data.Load == false)
					{
						LogLazyLoad();
						LoadSpan.Data.Load = true;
					}

					ScanComparisonService.Fill(this);
				}

				if (_data == null)
				{
					_data = new ScanComparisonData();
				}

				return _data;
			}
			set
			{
				// Runs first, before the span state or the field is changed.
				VerifyIsEditable();

				if (IsLoading)
				{
					LoadSpan.Data.SetState(LoadSpanState.Loaded);
				}
				else
				{
					LoadSpan.Data.SetState(LoadSpanState.Dirty);
				}

				_data = value;
			}
		}
		#endregion

		#region Support for Read Only

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion

		/// <summary>
		/// Simple assembly format leaves version details out of the stored type reference. Reading
		/// Data may first trigger a Fill. Any serializer error is wrapped in FenvoliaException.
		/// </summary>
		internal byte[] SerializeScanComparisonData()
		{
			MemoryStream stream = new MemoryStream();
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

			try
			{
				formatter.Serialize(stream, Data);
			}
			catch (Exception ex)
			{
				throw new FenvoliaException("An error occured serializing asset difference data.", ex);
			}

			return stream.ToArray();
		}

		internal void DeserializeScanComparisonData(byte[] assetData)
		{
			// A null array throws here, before the try, so that case is not wrapped in
			// FenvoliaException.
			Stream assetStream = new MemoryStream(assetData, 0, assetData.GetLength(0));
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
			// The binder limits what can be rebuilt to the holder type.
			formatter.Binder = new ScanComparisonDataBinder();

			try
			{
				// Assigned through the Data setter, so VerifyIsEditable runs and the data span
				// becomes Loaded during loading or Dirty otherwise.
				Data = (ScanComparisonData)formatter.Deserialize(assetStream);
			}
			catch (Exception ex)
			{
				throw new FenvoliaException("An error occured deserializing asset difference data.", ex);
			}
		}
	}
}
