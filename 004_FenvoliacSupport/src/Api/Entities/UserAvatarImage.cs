/*
 * Carries a user's avatar image bytes, with their identifier, to service clients; it is built from
 * the data-layer entity by an explicit conversion.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities {
	[DataContract( Namespace = Global.WebApplicationNamespace )]
	public class UserAvatarImage {
		private int _identifier;
		private byte[] _imageData;

		#region Properties
		[DataMember]
		public int Identifier {
			get { return _identifier; }
			set { _identifier = value; }
		}
		[DataMember]
		public byte[] ImageData {
			get { return _imageData; }
			set { _imageData = value; }
		}
		#endregion

		#region Operators
		public static explicit operator UserAvatarImage( Fenvolia.cSupport.Entities.UserAvatarImage userAvatarImageEntity ) {
			UserAvatarImage userAvatarImage = new UserAvatarImage();

			userAvatarImage.Identifier = userAvatarImageEntity.Identifier;

			// ImageData is copied only when its span is marked for loading or is not NotLoaded.
			// Otherwise the result carries the identifier with a null image, so a caller can fetch
			// identifiers without the bytes.
			if( userAvatarImageEntity.LoadSpan.ImageData.Load || userAvatarImageEntity.LoadSpan.ImageData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) userAvatarImage.ImageData = userAvatarImageEntity.ImageData;

			return userAvatarImage;
		}
		#endregion
	}
}
