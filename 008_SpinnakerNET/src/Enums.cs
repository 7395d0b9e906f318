namespace SpinnakerNET
{
    /// <summary>
    /// HeatMapColor: Allowed heat map base colors.
    /// </summary>
    public enum HeatMapColor
    {
        /* <summary>
         * Black background for polarization heat map.
         */
        HEATMAP_BLACK = 1,

        /* <summary>
         * Blue background for polarization heat map (default).
         */
        HEATMAP_BLUE = 2,

        /* <summary>
         * Cyan background for polarization heat map.
         */
        HEATMAP_CYAN = 3,

        /* <summary>
         * Green background for polarization heat map.
         */
        HEATMAP_GREEN = 4,

        /* <summary>
         * Yellow background for polarization heat map.
         */
        HEATMAP_YELLOW = 5,

        /* <summary>
         * Red background for polarization heat map.
         */
        HEATMAP_RED = 6,

        /* <summary>
         * White background for polarization heat map.
         */
        HEATMAP_WHITE = 7
    }

    /// <summary>
    /// PolarizationAlgorithm: Allowed polarization conversion algorithms.
    /// </summary>
    public enum PolarizationAlgorithm
    {
        /* <summary>
         * No polarization on image.
         */
        NO_POLARIZATION = 0,

        /* <summary>
         * Quadrant 0 output grayscale image.
         */
        QUADRANT_I0_GRAYSCALE = 1,

        /* <summary>
         * Quadrant 45 output grayscale image.
         */
        QUADRANT_I45_GRAYSCALE = 2,

        /* <summary>
         * Quadrant 90 output grayscale image.
         */
        QUADRANT_I90_GRAYSCALE = 3,

        /* <summary>
         * Quadrant 135 output grayscale image.
         */
        QUADRANT_I135_GRAYSCALE = 4,

        /* <summary>
         * S0 Stokes output grayscale image.   
         */
        STOKES_S0_GRAYSCALE = 5,

        /* <summary>
         * S0 Stokes output heatmap image.
         */
        STOKES_S0_HEATMAP = 6,

        /* <summary>
         * S1 Stokes output grayscale image.
         */
        STOKES_S1_GRAYSCALE = 7,

        /* <summary>
         * S1 Stokes output heatmap image.
         */
        STOKES_S1_HEATMAP = 8,

        /* <summary>
         * S2 Stokes output grayscale image.
         */
        STOKES_S2_GRAYSCALE = 9,

        /* <summary>
         * S2 Stokes output heatmap image.
         */
        STOKES_S2_HEATMAP = 10,

        /* <summary>
         * DoLP output grayscale image.
         */
        DOLP_GRAYSCALE = 11,

        /* <summary>
         * DoLP output heatmap image.
         */
        DOLP_HEATMAP = 12,

        /* <summary>
         * AoP output grayscale image.
         */
        AOP_GRAYSCALE = 13,

        /* <summary>
         * AoP output heatmap image.
         */
        AOP_HEATMAP = 14
    }

    /// <summary>
    /// PolarizationResolution: Allowed polarization conversion resolutions.
    /// </summary>
    public enum PolarizationResolution
    {
        /* <summary>
         * Quarter resolution mode.
         */
        QUARTER_RESOLUTION = 0,
        /* <summary>
         * Full resolution mode.
         */
        FULL_RESOLUTION = 1
    }

    /// <summary>
    /// Default number mode of streamed buffers associated with the streams initialised in the System. 
    /// This mode set as default number mode for all the stream initialised.                                                                               
    /// </summary>
    public enum StreamDefaultBufferCountModeEnum
    {
        /// <summary>
        /// Buffer count of streaming would depend on the value set by the user.
        /// </summary>
        Manual = 0,
        /// <summary>
        /// Buffer count of streaming would be configured based on System defined logic.
        /// </summary>
        Auto = 1,
        /// <summary>
        /// Number of stream default buffer count modes.
        /// </summary>
        NUMSTREAMDEFAULTBUFFERCOUNTMODE = 2
    }
}
