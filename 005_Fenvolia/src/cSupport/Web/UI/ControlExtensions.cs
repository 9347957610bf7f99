using System;
using System.Web.UI;

namespace Fenvolia.cSupport.Web.UI
{
    /// <summary>
    /// Helpers on web controls.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Casts a control found by FindControl to the type that the caller works with. Unlike a
        /// plain cast it names the control that is missing or of another type, so a page whose
        /// markup lacks the control fails with a message that says which.
        /// </summary>
        /// <typeparam name="T">The control type expected.</typeparam>
        /// <param name="control">The control, or null when FindControl found nothing.</param>
        /// <returns>The control as <typeparamref name="T"/>.</returns>
        /// <exception cref="InvalidOperationException">The control is null or not a <typeparamref name="T"/>.</exception>
        public static T As<T>(this Control control) where T : Control
        {
            if (control == null)
            {
                throw new InvalidOperationException(string.Format("The control of type {0} was not found.", typeof(T).Name));
            }

            T typed = control as T;
            if (typed == null)
            {
                throw new InvalidOperationException(string.Format(
                    "The control '{0}' is a {1}, not a {2}.", control.ID, control.GetType().Name, typeof(T).Name));
            }

            return typed;
        }
    }
}
