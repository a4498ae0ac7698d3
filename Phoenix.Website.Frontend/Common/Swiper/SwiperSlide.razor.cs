namespace Phoenix.Website.Frontend.Common.Swiper;
