/*
 * Notification names exchanged among the notices panel, items, dots and mediator; the body of
 * UPDATE_NOTICES carries an int index.
 */
using UnityEngine;

public class NoticesNotes {

    public const string UPDATE_NOTICES = "UPDATE_INNER_NOTICES";
    public const string SHOW_NOTICES_PANEL = "SHOW_INNER_NOTICES";
    public const string HIDE_NOTICES_PANEL = "HIDE_INNER_NOTICES";
    public const string PRE_NOTICES = "PRE_NOTICES";
}
