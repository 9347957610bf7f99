/*
 * Lists two view choices, Tiles and Icons, with implicit values 0 and 1.
 */
namespace Fenvolia.Desktop.UserControls.Configuration
{
    using Fenvolia.Common;
    using System.Windows.Forms;

    public enum ConfigurationViewOption { Tiles, Icons };
}
