using System.Collections.Generic;
using System.Threading.Tasks;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;

namespace GalsaZa.WebDav.BrowserControl
{
    /// <summary>
    /// WebDAV operations of the browser, with the lock tokens this client holds.
    /// </summary>
    internal static class ItemOperations
    {
        /// <summary>
        /// Deletes the item with its lock token, if this client holds one, and forgets the token.
        /// </summary>
        public static async Task Delete(IHierarchyItem item, LockCollection locks)
        {
            await item.DeleteAsync(locks?[item]);
            locks?.Remove(item);
        }

        public static async Task<IEnumerable<IHierarchyItem>> GetChildren(IFolder folder) => await folder.GetChildrenAsync();

        /// <summary>
        /// All items below the folder in one request, or null when the server refuses a listing of
        /// infinite depth.
        /// </summary>
        public static async Task<IHierarchyItem[]> GetChildrenDeep(IFolder folder)
        {
            try
            {
                return await folder.GetChildrenAsync(true);
            }
            catch (WebDavHttpException)
            {
                return null;
            }
        }

        public static async Task<object> Checkin(IFile file, string lockToken) => await file.CheckInAsync(lockToken);

        public static Task Unlock(IFile file, string lockToken) => file.UnlockAsync(lockToken);

        public static Task RefreshAsync(IFile file) => file.RefreshAsync();
    }
}
