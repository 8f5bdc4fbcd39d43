/*
 * Gives one shared entry point to the MaterialSkin singleton manager. It overrides the Roboto font
 * sizes on the first request and leaves them alone on later ones. The registration helpers also go
 * through that entry point, so the fonts are set before the first form is managed.
 */
using MaterialSkin.Controls;
using GitElteraLibrary;

namespace GitElteraLibrary.Managers
{
    public class MateriaSkinFactory
    {
        /// <summary>
        /// Static flag for the whole process; it is set only after the font overrides have been
        /// assigned.
        /// </summary>
        static bool alreadyCreated;

        public static MaterialSkin.MaterialSkinManager GetMaterialSkinManager()
        {
            // Later calls skip the font setup and return the same singleton.
            if (alreadyCreated)
            {
                return MaterialSkin.MaterialSkinManager.Instance;
            }

            // fix font size
            MaterialSkin.MaterialSkinManager.Instance.ROBOTO_MEDIUM_10 = new System.Drawing.Font("Roboto", 9f);
            MaterialSkin.MaterialSkinManager.Instance.ROBOTO_MEDIUM_11 = new System.Drawing.Font("Roboto", 10f);
            MaterialSkin.MaterialSkinManager.Instance.ROBOTO_MEDIUM_12 = new System.Drawing.Font("Roboto", 11f);
            MaterialSkin.MaterialSkinManager.Instance.ROBOTO_REGULAR_11 = new System.Drawing.Font("Roboto", 10f);

            alreadyCreated = true;

            return MaterialSkin.MaterialSkinManager.Instance;

        }
        public static void AddFormToMaterial(MaterialForm form)
        {
            MateriaSkinFactory.GetMaterialSkinManager().AddFormToManage(form);
        }

        public static void RemoveFromMaterial(MaterialForm form)
        {
            MateriaSkinFactory.GetMaterialSkinManager().RemoveFormToManage(form);
        }

    }
}
