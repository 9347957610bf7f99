using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface for a object that contains the configuration of the custom numbers of a Support Center.
	/// </summary>
	public interface ICustomNumberConfig
	{
		// Properties
		/// <summary>
		/// Gets or sets a value indicating whether this entity is to enable custom numbers.
		/// </summary>
		bool Enable {get;set;}
		
		/// <summary>
		/// Gets or sets value indicating whether this entity is to auto generate custom numbers.
		/// </summary>
		bool AutoGenerate {get;set;}

		/// <summary>
		/// Gets or sets value indicating whether a custom number is required when saving.
		/// </summary>
		bool RequireOnSave {get;set;}

		/// <summary>
		/// Gets or sets value indicating wheter the custom number will be read-only once saved.
		/// </summary>
		bool ReadOnlyOnceSaved { get; set;}

		/// <summary>
		/// Gets or sets the custom prefix to the custom number..
		/// </summary>
		string CustomPrefix { get; set;}

		/// <summary>
		/// Gets or sets the custom suffix to the custom number.
		/// </summary>
		string CustomSuffix { get; set;}

		/// <summary>
		/// Gets or sets the prefix separator.
		/// </summary>
		string PrefixSeparator { get; set;}

		/// <summary>
		/// Gets or sets the suffix separator.
		/// </summary>
		string SuffixSeparator { get; set;}

		/// <summary>
		/// Gets or sets the sequence start value.
		/// </summary>
		int SequenceStart { get; set;}

		/// <summary>
		/// Gets or sets the sequence end value.
		/// </summary>
		int SequenceEnd { get; set;}

		/// <summary>
		/// Gets or sets the last sequnce date.
		/// </summary>
		DateTime LastSequenceDate { get; set;}

		/// <summary>
		/// Gets or sets the last sequence number.
		/// </summary>
		int LastSequenceNumber { get; set;}

		/// <summary>
		/// Gets or sets true to restart sequence.
		/// </summary>
		bool RestartSequence { get; set;}

		/// <summary>
		/// Gets or sets the label for the custom number.
		/// </summary>
		string CustomLabel { get; set;}

		/// <summary>
		/// Gets or sets the custom number prefix type.
		/// </summary>
		CustomNumberFixTypes PrefixType { get; set;}

		/// <summary>
		/// Gets or sets the suffix type.
		/// </summary>
		CustomNumberFixTypes SuffixType { get; set;}

		/// <summary>
		/// Gets a value indicating whether any load span has been made dirty.
		/// </summary>
		bool IsLoadSpanDirty { get;}

		/// <summary>
		/// Gets a value indicating whether the sequence end load span has been made dirty.
		/// </summary>
		bool IsSeqEndLoadSpanDirty { get;}
	}
}
