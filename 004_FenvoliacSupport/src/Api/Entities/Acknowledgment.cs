/*
 * Converts a data-layer acknowledgment into a serializable API object, always copying Identifier
 * and copying the other fields only when the entity's load span shows them as requested or loaded.
 */
using System;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
   [DataContract(Namespace = "http://fenvolia.example/")]
   public class Acknowledgment
   {
      int _identifier;

      /// <summary>
      /// Stays DateTime.MinValue in the API object when the entity's date was not loaded.
      /// </summary>
      private DateTime _acknowledgmentDate = DateTime.MinValue;
      private SupportRepresentative _acknowledgmentRep;

      #region Properties ------------------------------------
      [DataMember]
      public int Identifier
      {
         get { return _identifier; }
         set { _identifier = value; }
      }
      [DataMember]
      public DateTime AcknowledgmentDate
      {
         get { return _acknowledgmentDate; }
         set { _acknowledgmentDate = value; }
      }
      [DataMember]
      public SupportRepresentative AcknowledgmentRep
      {
         get { return _acknowledgmentRep; }
         set { _acknowledgmentRep = value; }
      }
      #endregion --------------------------------------------

      #region Cast methods
      public static explicit operator Acknowledgment(Fenvolia.cSupport.Entities.Acknowledgment acknowledgmentEntity)
      {
         var acknowledgmentApi = new Acknowledgment();
         acknowledgmentApi.Identifier = acknowledgmentEntity.Identifier;

         // Copied when the span flag asks for the date or its state is anything but NotLoaded;
         // otherwise the API property keeps its default.
         if (acknowledgmentEntity.LoadSpan.AcknowledgmentDate.Load || 
            acknowledgmentEntity.LoadSpan.AcknowledgmentDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            acknowledgmentApi.AcknowledgmentDate = acknowledgmentEntity.AcknowledgmentDate;
         }

         if (acknowledgmentEntity.LoadSpan.AcknowledgmentRep.Load || 
            acknowledgmentEntity.LoadSpan.AcknowledgmentRep.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            // The rep is converted with an explicit cast to the SupportRepresentative type; when
            // the rep was not loaded, the property stays null.
            acknowledgmentApi.AcknowledgmentRep = (SupportRepresentative)acknowledgmentEntity.AcknowledgmentRep;
         }

         return acknowledgmentApi;
      }
      #endregion
   }
}
