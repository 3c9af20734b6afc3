/*
 * A localized label that refreshes its text with no, one, several or dictionary-based
 * replacements, or as a template. It exposes its text id and a flag for a missing one.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Localization
{
    public interface ILabelLocalization
    {
        void Refresh();
        
        void Refresh(object replaceObj);

        void Refresh(Dictionary<string, object> replaceObjs);

        void Refresh(params object[] replaceObjs);

        void RefreshTemplate(Dictionary<string, object> replaceObjs);

        bool MissingTID { get; }
        
        string Tid { get; }
    }
}
