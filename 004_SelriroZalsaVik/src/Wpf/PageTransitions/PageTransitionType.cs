namespace Selriro.ZalsaVik.Wpf.PageTransitions {
    /// <summary>
    /// Specifies the type of transition to be used when navigating to new pages.
    /// </summary>
    public enum PageTransitionType {
        /// <summary>
        /// Transition from one page to the next by fading out the old page, then fading in the new page.
        /// </summary>
        Fade,
        /// <summary>
        /// Transition from one page to the next by sliding out the old page, then sliding in the new page.
        /// </summary>
        Slide,
        /// <summary>
        /// Transition from one page to the next by sliding and fading out the old page, then sliding and fading in the new page.
        /// </summary>
        SlideAndFade,
        /// <summary>
        /// Transition from one page to the next by growing and fading out the old page, then growing and fading in the new page.
        /// </summary>
        Grow,
        /// <summary>
        /// Transition from one page to the next by growing and fading out the old page, then growing and fading in the new page.
        /// </summary>
        GrowAndFade,
        /// <summary>
        /// Transition from one page to the next. The current page turns at a 90-degree angle, exposing the next window.
        /// </summary>
        Flip,
        /// <summary>
        /// Transition from one page to the next. The current page turns sideways 90-degrees while the next page comes into view.
        /// </summary>
        FlipAndFade,
        /// <summary>
        /// Transition from one page to the next. The current page turns down as the next page is revealed from the top of the container.
        /// </summary>
        Spin,
        /// <summary>
        /// Transition from one page to the next. The current page turns down as the next page is revealed from the top of the container.
        /// In addition to this, the transition fades the previous and next page in and out, respectively.
        /// </summary>
        SpinAndFade,
    }
}
