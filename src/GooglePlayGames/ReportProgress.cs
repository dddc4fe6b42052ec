/*
 * Callback type for reporting numeric progress on an identified item, with a completion callback
 * taking a bool.
 */
using System;

namespace GooglePlayGames {
internal delegate void ReportProgress(string id, double progress,
    Action<bool> callback);
}
