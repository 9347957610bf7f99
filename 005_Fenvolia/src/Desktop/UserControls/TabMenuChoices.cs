namespace Fenvolia.Desktop.UserControls
{
    /// <summary>
    /// The commands of the tab menu (<see cref="TabMenu"/>). A menu item carries its command as the
    /// first part of its value ("command:argument[:argument]"); the menu's client script copies the
    /// value of the item clicked to the hidden action field, and TabMenu parses the number back
    /// into this enumeration on the postback.
    /// </summary>
    public enum TabMenuChoices
    {
        /// <summary>Opens the dialog that names a new private tab.</summary>
        AddNewTab = 1,

        /// <summary>Opens the dialog that names a new shared tab.</summary>
        AddNewSharedTab = 2,

        /// <summary>Adds an existing dashboard (argument: its identifier, -1 opens the list) to the representative's tabs.</summary>
        AddExistingTab = 3,

        /// <summary>Saves the tab under the name typed (argument: dashboard identifier, then whether it is a view tab).</summary>
        RenameTab = 4,

        /// <summary>Saves the tab as it stands (argument: dashboard identifier).</summary>
        SaveTab = 5,

        /// <summary>Removes the tab from the representative's tabs (argument: dashboard identifier).</summary>
        CloseTab = 6,

        /// <summary>Deletes the dashboard for everyone (argument: dashboard identifier).</summary>
        DeleteDashboard = 7,

        /// <summary>Moves a tab before another (arguments: the dashboard moved, the dashboard it goes to).</summary>
        MoveDashboard = 8,

        /// <summary>Opens the tab in a new browser window (argument: dashboard identifier or address).</summary>
        OpenInNewWindow = 9,

        /// <summary>Adds a new component to the current tab (argument: the component type).</summary>
        CreateComponent = 10
    }
}
