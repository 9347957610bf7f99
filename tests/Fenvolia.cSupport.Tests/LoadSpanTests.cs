using Fenvolia.cSupport.Entities.LoadSpans;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// Load-span dirtiness, which decides the columns an insert or update writes: only a member
	/// whose state is Dirty is written.
	/// </summary>
	public class LoadSpanTests
	{
		[Fact]
		public void A_new_span_is_clean_and_its_members_not_loaded()
		{
			ApproverLoadSpan span = new ApproverLoadSpan();

			Assert.False(span.IsDirty);
			Assert.False(span.Load);
			Assert.Equal(LoadSpanState.NotLoaded, span.DisplayName.State);
			// The entities test the starting state under other names; each is the same state.
			Assert.Equal(LoadSpanState.Unloaded, span.Guid.State);
			Assert.Equal(LoadSpanState.Unknown, span.Guid.State);
		}

		[Fact]
		public void Marking_one_member_dirty_selects_that_member_only()
		{
			ApproverLoadSpan span = new ApproverLoadSpan();

			span.DisplayName.SetState(LoadSpanState.Dirty);

			Assert.True(span.IsDirty);
			Assert.Equal(LoadSpanState.Dirty, span.DisplayName.State);
			Assert.NotEqual(LoadSpanState.Dirty, span.Guid.State);
			// A state other than the starting one switches the member's Load on, and through it the span's.
			Assert.True(span.DisplayName.Load);
			Assert.False(span.Guid.Load);
			Assert.True(span.Load);
		}

		[Fact]
		public void A_span_that_loads_everything_stays_clean_until_a_member_changes()
		{
			ApproverLoadSpan span = new ApproverLoadSpan(true);
			Assert.True(span.Load);
			Assert.True(span.DisplayName.Load);
			Assert.True(span.Guid.Load);

			// A fill marks the members Loaded: still nothing to write.
			span.DisplayName.SetState(LoadSpanState.Loaded);
			span.Guid.SetState(LoadSpanState.Loaded);
			Assert.False(span.IsDirty);

			// A setter that changes the value marks it Dirty: now there is.
			span.Guid.SetState(LoadSpanState.Dirty);
			Assert.True(span.IsDirty);
			Assert.Equal(LoadSpanState.Loaded, span.DisplayName.State);
		}
	}
}
