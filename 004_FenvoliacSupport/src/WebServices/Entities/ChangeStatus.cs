/*
 * Converts a domain change status into the web-service ChangeStatus. Identifier is always copied;
 * each other field is copied only when its load span is requested or not Unloaded, otherwise it
 * keeps its default.
 */
using System;
using Fenvolia.cSupport.WebServices.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class ChangeStatus : ChangeStatusBase
    {
        public static explicit operator ChangeStatus( Fenvolia.cSupport.Entities.ChangeStatus changeStatusEntity )
        {
            ChangeStatus changeStatus = new ChangeStatus();

            changeStatus.Identifier = changeStatusEntity.Identifier;
            // Same gate as in the Change conversion: Load true copies even a still Unloaded field,
            // while Load false with State Unloaded skips it and leaves Label null.
            if( changeStatusEntity.LoadSpan.Label.Load || changeStatusEntity.LoadSpan.Label.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                changeStatus.Label = changeStatusEntity.Label;
            }
            if( changeStatusEntity.LoadSpan.Position.Load || changeStatusEntity.LoadSpan.Position.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                changeStatus.Position = changeStatusEntity.Position;
            }
            if( changeStatusEntity.LoadSpan.EudLabel.Load || changeStatusEntity.LoadSpan.EudLabel.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                changeStatus.EudLabel = changeStatusEntity.EudLabel;
            }
            if( changeStatusEntity.LoadSpan.Type.Load || changeStatusEntity.LoadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ) {
                // Maps between the two status type enums by their numeric value through int, so
                // matching numbers, not matching names, decide the result.
                changeStatus.Type = (ChangeStatusTypes) (int) changeStatusEntity.Type;
            }

            return changeStatus;
        }
    }
}
