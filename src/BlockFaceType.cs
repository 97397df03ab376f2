public enum BlockFaceType { Front, Back, Left, Right, Up, Down }
