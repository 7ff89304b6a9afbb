namespace ev3d {
    // One record of an .ev3 file: a line, triangle or quadrangle (idx 2, 3, 4 vertices), a text
    // label (-4) or a text record (-3).
    class ev3d_t
    {
        public int idx;
        public int index;
        public float hgt;
        public byte[] rgb = new byte[3];
        public string str;
        public double[] xvt = new double[4];
        public double[] yvt = new double[4];
        public double[] zvt = new double[4];
    }

    // One segment to draw: two end points by x,y,z, their colour and their projected screen
    // points.
    class ev3dLine_t
    {
        public double[,] pos = new double[2, 3];
        public byte[] rgb = new byte[3];
        public int[] xp = new int[2];
        public int[] yp = new int[2];
    }
}
