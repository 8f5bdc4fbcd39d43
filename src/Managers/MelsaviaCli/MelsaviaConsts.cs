using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;

namespace GitElteraLibrary.Managers.MelsaviaCli
{
    public class MelsaviaConsts
    {
        #region Constants
        /// <summary>
        /// Each action ends with a space and is matched exactly in MelsaviaSettings.GetCommandArgs, so
        /// the trailing space is part of the key.
        /// </summary>
        public const string EnumsAction = "/em ";
        public const string DataModelAction = "/mm ";
        public const string WebMethodsAction = "/wm ";
        public const string TbdeAction = "/tbde ";
        #endregion
        #region Member

        /// <summary>
        /// Folder under the workspace's Standard folder where generated output is written.
        /// </summary>
        internal const string MelsaviaModels = "melsavia-models";
        public const string ExeName = "melsavia.exe";
        public const string DistributionFolder = "dist";

        #endregion
    }
}
