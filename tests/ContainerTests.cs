/*
 * Tests three container behaviours. Renaming a parent recomputes the hashed hierarchy paths down
 * through subcontainers that are already attached. A container's settings reject a replacement
 * that carries a different virtual sequence id. The path helper treats a folder as a subcontainer
 * only when its path lies beneath the first path.
 */
using System;
using System.Collections.Generic;
using Melralor.Common;
using Melralor.Public.ContainerDomain;
using Melralor.Public.Settings;
using Xunit;

namespace Tests
{
    public class ContainerTests
    {
        [Fact]
        public void RenameRecomputesTheHashedPathsOfLoadedSubcontainers()
        {
            var parent = new Container(" ", null);
            var child = new Container(" ", null);
            var grandchild = new Container("Beach", null);
            // Children are attached by assigning the SubContainers lists directly, so the rename
            // has to reach them through those lists.
            child.SubContainers = new List<Container> { grandchild };
            parent.SubContainers = new List<Container> { child };

            parent.UpdateDisplayName("Trip");

            // After the rename, each level's ParentHierarchyPath must equal its parent's new
            // hashed full path, checked two levels deep.
            Assert.Equal(parent.HierarchyFullPathHashed, child.ParentHierarchyPath);
            Assert.Equal(child.HierarchyFullPathHashed, grandchild.ParentHierarchyPath);
            Assert.StartsWith("|", parent.HierarchyFullPathHashed);
            // A container with another name hashes to a different path, so the hash follows the
            // name and not only the structure.
            Assert.NotEqual(new Container("Other", null).HierarchyFullPathHashed, parent.HierarchyFullPathHashed);
        }

        [Fact]
        public void SettingsRefuseAChangedVirtualSequenceId()
        {
            var container = new Container("Trip", null) { Settings = new ContainerSettings { virtualCntSeqId = 1 } };

            // Reassigning settings with the same sequence id is accepted; only a different id
            // throws.
            container.Settings = new ContainerSettings { virtualCntSeqId = 1 };
            Assert.Throws<ApplicationException>(() => container.Settings = new ContainerSettings { virtualCntSeqId = 2 });
        }

        [Fact]
        public void OnlyPathsBelowTheDraggedFolderAreItsSubContainers()
        {
            var paths = new ContainerPathUtils();

            // Matching ignores letter case ("Hyd" vs "hyd"). A sibling that merely shares the
            // leading text ("Hyderabad") is not counted, so the match must end at a folder
            // boundary.
            Assert.True(paths.IsSecondCntSubContainerOfFirstCnt("F:/2016/Hyd", "F:/2016/hyd/Photoshoot"));
            Assert.False(paths.IsSecondCntSubContainerOfFirstCnt("F:/2016/Hyd", "F:/2016/Hyderabad"));
        }
    }
}
